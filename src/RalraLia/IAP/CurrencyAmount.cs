/*
 * Pairs a currency name with an integer amount in a serializable class.
 */
using System;

namespace RalraLia.IAP
{
    [Serializable]
    public class CurrencyAmount
    {
        public string Name;
        public int Amount;
    }
}
