// Stand-in for the in-app purchase library: Product, PurchaseFailureReason and the codeless
// purchase button.
// THE STORE HERE NEVER TAKES MONEY AND NEVER PAYS OUT: every purchase fails about 0.5 s after the
// click. No setting, environment variable, key or flag changes that; only a test that invokes
// onPurchaseComplete itself can make a purchase succeed.
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityHost;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(string id) { this.id = id; }

        /// <summary>The store's product id.</summary>
        public string id { get; }
    }

    public enum PurchaseFailureReason { PaymentDeclined }

    /// <summary>On Awake it listens to the Button on its own object (adding one if there is none,
    /// as Unity's RequireComponent would); a click asks the store, which answers onPurchaseFailed
    /// (PaymentDeclined) 0.5 s later.</summary>
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        const float StoreAnswerDelay = 0.5f;

        void Awake()
        {
            Button button = GetComponent<Button>() ?? gameObject.AddComponent<Button>();
            button.onClick.AddListener(AskStore);
        }

        void AskStore()
        {
            Invoke(nameof(StoreRefuses), StoreAnswerDelay);
        }

        void StoreRefuses()
        {
            onPurchaseFailed.Invoke(new Product(productId), PurchaseFailureReason.PaymentDeclined);
        }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            var s = (IAPButton)source;
            productId = s.productId;
            onPurchaseComplete = (OnPurchaseCompletedEvent)s.onPurchaseComplete.CopyWithListeners();
            onPurchaseFailed = (OnPurchaseFailedEvent)s.onPurchaseFailed.CopyWithListeners();
        }
    }
}
