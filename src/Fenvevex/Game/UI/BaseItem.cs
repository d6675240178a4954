/*
 * Setting Entity stores it and calls InitLoad, so subclasses rebuild their display from Entity on
 * every assignment.
 */
using Fenvevex.Game.Entity;
using UnityEngine;

namespace Fenvevex.Game.UI
{
    public abstract class BaseItem : MonoBehaviour
    {
        private BaseEntity entity;

        protected abstract void InitLoad();

        public BaseEntity Entity { get => entity; set { entity = value; InitLoad(); } }
    }
}
