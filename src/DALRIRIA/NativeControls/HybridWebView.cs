using System;
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>Shows the payment gateway's page for objPayGatewayDetails; the page's script calls back through InvokeAction.</summary>
    public class HybridWebView : View
    {
        Action<string> action;

        public object objPayGatewayDetails { get; set; }

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public void InvokeAction(string data)
        {
            action?.Invoke(data);
        }
    }
}
