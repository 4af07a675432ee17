/*
 * Builds the view for one face card entry in the theme settings popup: a grid holding the card
 * image, a "selected" overlay image in the same cell, and a bold gold caption beneath them. Each
 * child gets its data through bindings to the grid's BindingContext, not from values set here. Row
 * heights and image heights share the AnimationCLS sizes, so each image fills its row exactly.
 */
using Rg.Plugins.Popup.Pages;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    public partial class ThemeSettingPopupPage : PopupPage
    {
        private sealed class FaceCardItemTemplate
        {
            internal object[] parentValues;
            internal ThemeSettingPopupPage root;

            /// <summary>
            /// Creates a new grid on every call, so each item gets its own view tree; returning
            /// object fits the loader delegate a DataTemplate expects.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Star widths total 100 parts (2.5+75+20+2.5), so the middle two columns, which
                // every child spans, get 95% of the width with a 2.5% margin on each side. Rows
                // run blank, spacing, card, caption, blank, and children sit only in rows 2 and 3.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{Width= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2.5*")},
                        new ColumnDefinition{Width=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("75*")},
                        new ColumnDefinition{Width=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*")},
                        new ColumnDefinition{Width= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2.5*")},
                   
                    },
                    RowDefinitions =
                    {
                          new RowDefinition{Height = new GridLength(AnimationCLS.TheameBlankRowSpacing)},
                          new RowDefinition{Height = new GridLength(AnimationCLS.TheameSpacingRowHeight)},
                          new RowDefinition{Height = new GridLength(AnimationCLS.TheameFacecardRowHeight)},
                          new RowDefinition{Height = new GridLength(AnimationCLS.TheameHeaderRowHeight)},
                          new RowDefinition{Height = new GridLength(AnimationCLS.TheameBlankRowSpacing)},
                    
                      }
                };

                var FacecardImage = new Image
                {
                    HeightRequest = AnimationCLS.TheameFacecardRowHeight,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                FacecardImage.SetBinding(Image.SourceProperty, "FaceCardImage");
                Grid.SetRow(FacecardImage, 2);
                Grid.SetColumn(FacecardImage, 1);
                Grid.SetColumnSpan(FacecardImage, 2);
                grid.Children.Add(FacecardImage);

                // Shares the card image's cell and is added after it, so the Children order draws
                // it on top.
                var SelectedFacecardImage = new Image
                {
                    Source = "SelectedFacecard",
                    HeightRequest = AnimationCLS.TheameFacecardRowHeight,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                // The overlay appears only while the item's ImageOpacity2 value is true.
                SelectedFacecardImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
                Grid.SetRow(SelectedFacecardImage, 2);
                Grid.SetColumn(SelectedFacecardImage, 1);
                Grid.SetColumnSpan(SelectedFacecardImage, 2);
                grid.Children.Add(SelectedFacecardImage);

                // Goes in row 3 under the card, and End alignment pins the text to the bottom of
                // that row.
                var FaceCartDisplayLBL = new Label()
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    TextColor = (Color)new ColorTypeConverter().ConvertFromInvariantString("#f7c639"),
                    FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    FontSize = App.DefaultFontSize13
                };
                Grid.SetRow(FaceCartDisplayLBL, 3);
                Grid.SetColumn(FaceCartDisplayLBL, 1);
                Grid.SetColumnSpan(FaceCartDisplayLBL, 2);
                FaceCartDisplayLBL.SetBinding(Label.TextProperty, "FaceCardDisplayName");
                grid.Children.Add(FaceCartDisplayLBL);

                // No BindingContext is set here, so the bindings resolve only once one is assigned
                // to the grid.
                return grid;
            }
        }
    }
}
