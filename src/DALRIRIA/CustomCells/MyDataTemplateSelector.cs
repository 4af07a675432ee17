/*
 * Picks which cell layout renders each item in a message list: items that are Message instances
 * get the incoming or outgoing cell, depending on IsIncoming.
 */
using Xamarin.Forms;

using DalriRia.Models;

namespace DalriRia.CustomCells
{
    class MyDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate incomingDataTemplate;
        private readonly DataTemplate outgoingDataTemplate;

        public MyDataTemplateSelector()
        {
            // Both templates are built once here and reused for every item, rather than being
            // created on each selection.
            incomingDataTemplate = new DataTemplate(typeof(IncomingViewCell));
            outgoingDataTemplate = new DataTemplate(typeof(OutgoingViewCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var messageVm = item as Message;
            if (messageVm == null)
            {
                return null;
            }

            return messageVm.IsIncoming ? incomingDataTemplate : outgoingDataTemplate;
        }

    }
}
