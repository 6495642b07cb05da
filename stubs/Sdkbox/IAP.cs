// Stand-in for the billing SDK (Sdkbox IAP): answers unpaid; purchases are refused, restore restores nothing,
// refresh sends the configured product list. Callbacks go to the components on the same object.
using System.Reflection;
using UnityEngine;

namespace Sdkbox
{
    public class IAP : MonoBehaviour
    {
        /// <summary>
        /// The products the store offers, set like an inspector field.
        /// </summary>
        public Product[] Products = new Product[0];

        private void Start()
        {
            Send("OnInitialized", new object[] { true });
            refresh();
        }

        public void refresh()
        {
            Send("OnRefresh", new object[] { Products });
        }

        public void restore()
        {
            Send("OnRestoreComplete", new object[] { true, "nothing to restore" });
        }

        public void purchase(string name)
        {
            Product product = null;
            foreach (var listed in Products)
            {
                if (listed.name == name)
                {
                    product = listed;
                }
            }
            if (product == null)
            {
                product = new Product { name = name };
            }

            Debug.Log("Purchase refused: " + name + " (billing unavailable)");
            Send("OnPurchaseFailed", new object[] { product, "billing unavailable" });
        }

        /// <summary>
        /// Calls every method of that name taking that many arguments on the object's components;
        /// a callback nobody receives is dropped.
        /// </summary>
        private void Send(string method, object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var receiver in GetComponents<MonoBehaviour>())
            {
                foreach (var candidate in receiver.GetType().GetMethods(flags))
                {
                    if (candidate.Name == method && candidate.GetParameters().Length == args.Length)
                    {
                        candidate.Invoke(receiver, args);
                    }
                }
            }
        }
    }
}
