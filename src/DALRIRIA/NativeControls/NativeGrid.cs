/*
 * Shows the view a factory makes, taking it out of a ViewCell when the factory returns one.
 */
using System;
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>Shows the view of the cell that its Source makes</summary>
    public class NativeGrid : ContentView
    {
        public Func<object> Source
        {
            set
            {
                var content = value();
                var cell = content as ViewCell;
                // Any result that is neither a ViewCell nor a View throws InvalidCastException
                // here.
                var view = cell != null ? cell.View : (View)content;
                if (cell != null)
                    cell.View = null;
                Content = view;
            }
        }
    }
}
