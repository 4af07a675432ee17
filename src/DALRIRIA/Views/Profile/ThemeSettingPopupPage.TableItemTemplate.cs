/*
 * Builds the visual card for one table-theme entry as a code-built Xamarin.Forms Grid, with each
 * element's content bound to properties on the item's BindingContext. The card stacks a theme
 * image, a selection marker overlaid in the same cell, and a caption label below them.
 * LoadDataTemplate returns a new grid on each call, so every templated item gets its own view
 * tree.
 */
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    public partial class ThemeSettingPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        private sealed class TableItemTemplate
        {
            internal object[] parentValues;
            internal ThemeSettingPopupPage root;

            /// <summary>
            /// Returns the root Grid as object. Only rows 2 and 3 hold content; the rows around
            /// them give vertical spacing from the AnimationCLS sizes.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Column stars add up to 2.5 + 75 + 20 + 2.5 = 100, so the content spanning
                // columns 1–2 gets 95% of the width, with 2.5% padding on each side.
                var cardItemGrid = new Grid()
                {
                    RowDefinitions =
                    {
                    new RowDefinition { Height = AnimationCLS.TheameBlankRowSpacing },
                    new RowDefinition { Height = AnimationCLS.TheameSpacingRowHeight },
                    new RowDefinition { Height = AnimationCLS.TheameTableRowHeight },
                    new RowDefinition { Height = AnimationCLS.TheameHeaderRowHeight },
                    new RowDefinition { Height = AnimationCLS.TheameBlankRowSpacing }
                    },
                    ColumnDefinitions =
                    {
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2.5*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("75*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2.5*") }
                    }
                };
                Image TableImage = new Image();
                // Reads the image source from the bound item's TableImage property rather than a
                // fixed resource.
                TableImage.SetBinding(Image.SourceProperty, "TableImage");
                TableImage.HeightRequest = AnimationCLS.TheameTableRowHeight;
                TableImage.VerticalOptions = LayoutOptions.Start;
                Grid.SetRow(TableImage, 2);
                Grid.SetColumn(TableImage, 1);
                Grid.SetColumnSpan(TableImage, 2);
                TableImage.HorizontalOptions = LayoutOptions.Center;
                TableImage.Aspect = Aspect.AspectFit;
                TableImage.Margin = new Thickness(10);
                cardItemGrid.Children.Add(TableImage);

                // Uses the same row, columns and height as TableImage, and is added after it, so
                // it draws on top of the theme image as a selection overlay.
                Image selectedImage = new Image();
                selectedImage.Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("SelectedTableTheme");
                selectedImage.HeightRequest = AnimationCLS.TheameTableRowHeight;
                selectedImage.VerticalOptions = LayoutOptions.Start;
                Grid.SetRow(selectedImage, 2);
                Grid.SetColumn(selectedImage, 1);
                Grid.SetColumnSpan(selectedImage, 2);
                // Visibility follows the bound ImageOpacity2 value, so only the item the binding
                // marks shows the marker.
                selectedImage.SetBinding(Image.IsVisibleProperty, "ImageOpacity2");
                selectedImage.HorizontalOptions = LayoutOptions.Center;
                selectedImage.Aspect = Aspect.AspectFit;
                cardItemGrid.Children.Add(selectedImage);

                // Placed in row 3, directly under the image row, across the same two columns so
                // the caption centres under the picture.
                Label TableThemeLbl = new Label();
                Grid.SetRow(TableThemeLbl, 3);
                Grid.SetColumn(TableThemeLbl, 1);
                Grid.SetColumnSpan(TableThemeLbl, 2);
                TableThemeLbl.HorizontalOptions = LayoutOptions.CenterAndExpand;
                TableThemeLbl.VerticalOptions = LayoutOptions.Start;
                TableThemeLbl.TextColor = Color.FromHex("#F7C639");
                TableThemeLbl.FontAttributes = FontAttributes.Bold;
                TableThemeLbl.FontSize = App.DefaultFontSize13;
                TableThemeLbl.SetBinding(Label.TextProperty, "TableDisplayName");
                cardItemGrid.Children.Add(TableThemeLbl);

                // The caller receives a fresh grid each time and must set its BindingContext for
                // the bindings above to resolve.
                return cardItemGrid;
            }
        }
    }
}
