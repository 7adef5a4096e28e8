/*
 * An enemy with four idle frames whose HasIntroduce is always true, so its description never
 * shows.
 */
using UnityEngine;

    public class TinySlime : IEnemy
    {
        public TinySlime()
        {
            idleStringName = new string[] { "TinySlime1", "TinySlime2", "TinySlime3", "TinySlime" };
        }

        protected override bool HasIntroduce { get { return true; } }
    }
