// Stand-in for the Facebook SDK (Facebook.Unity: FB.API, FB.Canvas.Pay, the results) and for its
// example pages' base class MenuBase: called members only, own code. No sign-in or billing service is
// rebuilt: every call answers through its callback with a result made from the request, and Pay
// always answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IPayResult : IResult { }

    public class Result : IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
        {
            var result = new Result();
            if (string.IsNullOrEmpty(query))
            {
                result.Error = "an empty query";
            }
            else
            {
                string files = formData == null ? "" : string.Concat(formData.files.Select(f => $", \"{f.field}\": \"{f.fileName}, {f.data.Length} bytes\""));
                result.RawResult = $"{{\"query\": \"{query}\", \"method\": \"{method}\"{files}}}";
                if (query.EndsWith("picture")) result.Texture = new Texture2D(50, 50);
            }
            callback?.Invoke(result);
        }

        public static class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                callback?.Invoke(new Facebook.Unity.Canvas.PayResult
                {
                    RawResult = $"{{\"product\": \"{product}\", \"action\": \"{action}\", \"quantity\": {quantity}}}",
                    Error = "unpaid: no payment service here",
                });
            }
        }
    }
}

namespace Facebook.Unity.Canvas
{
    public class PayResult : Result, IPayResult { }
}

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        public string lastResponse;
        public Texture2D lastResponseTexture;
        readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        string pressed;

        // The host's part: what a player types into a field and which button a player presses, by label.
        public void Type(string label, string text) => typed[label] = text;

        public void Press(string label)
        {
            pressed = label;
            GetGui();
            pressed = null;
        }

        protected abstract void GetGui();
        protected void GroupButton(Action group) => group();
        protected bool Button(string label) => label == pressed;
        protected string TextField(string label, string text) => typed.TryGetValue(label, out string t) ? t : text;
        protected void LabelAndTextField(string label, ref string text) => text = TextField(label, text);
        protected Texture2D ImageField(string label, Texture2D texture) => texture;

        // The page's screenshot button: its press starts the page's TakeScreenshot coroutine.
        protected void PushScreenshotButton(string label)
        {
            if (Button(label)) StartCoroutine("TakeScreenshot");
        }

        protected void HandleResult(IResult result)
        {
            lastResponse = result.Error != null ? "Error Response:\n" + result.Error : "Success Response:\n" + result.RawResult;
            lastResponseTexture = (result as IGraphResult)?.Texture;
        }
    }
}
