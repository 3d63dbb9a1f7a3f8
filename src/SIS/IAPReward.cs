/*
 * Pairs a reward name with an integer amount in a serializable class.
 */
using System;

namespace SIS
{
    [Serializable]
    public class IAPReward
    {
        public string name;
        public int amount;
    }
}
