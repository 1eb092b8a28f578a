// Stand-in for the Facebook package (Facebook.Unity): no accounts, no money. Init, app events and
// Canvas.Pay are printed; Pay always answers unpaid, while its dialog hides the game. MenuBase
// stands in for the base of the package's example screens.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string RawResult { get; }
    }

    public interface IPayResult : IResult
    {
    }

    class PayResult : IPayResult
    {
        public string RawResult { get; set; }
    }

    public static class FB
    {
        static HideUnityDelegate hideUnity;
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            hideUnity = onHideUnity;
            Debug.Log("Facebook: initialized");
            // onInitComplete runs at once inside Init, with IsInitialized already true; the real
            // package finishes initializing later and calls it then.
            onInitComplete();
        }

        public static void ActivateApp() => Debug.Log("Facebook: app activated");
        public static void LogAppEvent(string logEvent, float? valueToSum) => Debug.Log("Facebook: event " + logEvent + " " + valueToSum);

        public static class Canvas
        {
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax,
                string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                hideUnity?.Invoke(false);
                callback(new PayResult { RawResult = "{\"product\":\"" + product + "\",\"quantity\":" + quantity + ",\"status\":\"unpaid\"}" });
                hideUnity?.Invoke(true);
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        string lastResponse = string.Empty;

        protected abstract void GetGui();

        void OnGUI()
        {
            GetGui();
            GUILayout.Label(lastResponse);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            lastResponse = result.RawResult;
            Debug.Log("Result: " + lastResponse);
        }
    }
}
