// Stand-in for the billing SDK (Sdkbox IAP): a store product as the store lists it.
using System;

namespace Sdkbox
{
    [Serializable]
    public class Product
    {
        public string name;
        /// <summary>
        /// The price as the store shows it, e.g. "0,99 €".
        /// </summary>
        public string price;
        public float priceValue;
    }
}
