/*
 * Plays sound effects through Game.Instance.Sound, either by name or by index into musicName.
 */
using UnityEngine;

public class playEffect : MonoBehaviour
{

    public string[] musicName;

    public void playMusic(string s)
    {
        Game.Instance.Sound.PlayEffect(s);
    }

    public void playWhichMusic(int i)
    {
        Game.Instance.Sound.PlayEffect(musicName[i]);
    }

}
