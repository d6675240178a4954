/*
 * Pairs an int exp value with a FightHero list, which starts null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;


public class FightResultOk {
	public int exp;
	public List<FightHero> heroes;
}
