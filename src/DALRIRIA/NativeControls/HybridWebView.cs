using System;
using System.Linq;
using System.Net.Http;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>
    /// Shows the payment gateway's page for objPayGatewayDetails; the page's script calls back through InvokeAction.
    /// No web engine here (the platform renderer's part): the page at the order's PaymentUrl is plain text, its first line shown and each
    /// further "name|address" line a link; a tapped link submits the page there, and each line of the answer is what the page's script posts.
    /// </summary>
    public class HybridWebView : ContentView
    {
        static readonly HttpClient client = new HttpClient();
        Action<string> action;
        PayGatewayDetails payGatewayDetails;

        public PayGatewayDetails objPayGatewayDetails
        {
            get { return payGatewayDetails; }
            set
            {
                payGatewayDetails = value;
                // Setting this starts loading without waiting; the setter returns before the page
                // is shown, and load failures are only logged.
                LoadPage(value.PaymentUrl);
            }
        }

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public void InvokeAction(string data)
        {
            // With no callback registered, posted lines are dropped.
            action?.Invoke(data);
        }

        async void LoadPage(string url)
        {
            try
            {
                string[] lines = (await client.GetStringAsync(url)).Split('\n');
                var page = new StackLayout();
                page.Children.Add(new Label { Text = lines[0] });
                // Lines without a '|' are skipped, and anything after the second field is ignored.
                foreach (string[] link in lines.Skip(1).Select(l => l.Split('|')).Where(l => l.Length > 1))
                {
                    var tap = new TapGestureRecognizer();
                    // Each link is its own loop variable, so every tap submits to its own address.
                    tap.Tapped += (s, e) => SubmitPage(link[1]);
                    var label = new Label { Text = link[0] };
                    label.GestureRecognizers.Add(tap);
                    page.Children.Add(label);
                }
                // Content is replaced only once the whole page is built, so a failed load keeps
                // what was shown before.
                Content = page;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HybridWebView-LoadPage " + ex.Message);
            }
        }

        async void SubmitPage(string url)
        {
            try
            {
                foreach (string posted in (await client.GetStringAsync(url)).Split('\n'))
                    InvokeAction(posted);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HybridWebView-SubmitPage " + ex.Message);
            }
        }
    }
}
