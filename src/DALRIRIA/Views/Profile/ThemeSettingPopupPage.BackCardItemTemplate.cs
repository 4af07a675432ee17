/*
 * Builds the visual tree for one back card entry as a Grid, in code rather than XAML. It stacks a
 * back card picture, an overlay marking the selected card and a name label, all bound by path to
 * the item's BindingContext. LoadDataTemplate returns a fresh grid on each call, so each generated
 * item gets its own controls.
 */
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DalriRia.Views.Profile{
    
    
    public partial class ThemeSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage {
        private sealed partial class BackCardItemTemplate {
            internal object[] parentValues;
            internal ThemeSettingPopupPage root;

            internal object LoadDataTemplate() {
                var grid = new Grid();
                // Gives each generated grid its own name scope, so element names inside one item
                // do not collide with the page's names or other items'.
                NameScope.SetNameScope(grid, new NameScope());

                // Rows 0 and 4 are blank padding, row 2 holds the card images and row 3 the name;
                // row 1 adds extra spacing above the card.
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameBlankRowSpacing });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameSpacingRowHeight });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameBackcardRowHeight });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameHeaderRowHeight });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameBlankRowSpacing });

                // Star widths total 75, so columns 1 and 2 together take 71/75 of the width and
                // each outer column takes 2/75 as side padding.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                var backCardImage = new Image {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    HeightRequest = AnimationCLS.TheameHeaderRowHeight
                };
                backCardImage.SetBinding(Image.SourceProperty, "BackCardImage");
                Grid.SetRow(backCardImage, 2);
                Grid.SetColumn(backCardImage, 1);
                Grid.SetColumnSpan(backCardImage, 2);
                grid.Children.Add(backCardImage);

                // Added after the card image in the same cell, so it draws on top of the card as a
                // selection marker.
                var selectedImage = new Image {
                    Source = "SelectedBackcard",
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = AnimationCLS.TheameBackcardRowHeight,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                Grid.SetRow(selectedImage, 2);
                Grid.SetColumn(selectedImage, 1);
                Grid.SetColumnSpan(selectedImage, 2);
                // Shown only while the item's ImageOpacity2 is true, so the bound value must be a
                // bool.
                selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
                selectedImage.SetValue(BiDi.MarginProperty, new Thickness(0d, 0d, 0d, 0d));
                grid.Children.Add(selectedImage);

                var nameLabel = new Label {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromRgb(247, 198, 57),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = App.DefaultFontSize13
                };
                Grid.SetRow(nameLabel, 3);
                Grid.SetColumn(nameLabel, 1);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, "BackCardDisplayName");
                grid.Children.Add(nameLabel);

                return grid;
            }
        }
    }
}
