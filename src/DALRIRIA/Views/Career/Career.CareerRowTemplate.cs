/*
 * Builds the visual for one list row: a cell holding a grid of four equal columns in one
 * fixed-height row, each with a centered label bound to a property of the row's item (StartDate,
 * Sessionid, HandsCount, Balance). The date text and the balance colour go through value
 * converters looked up by key with FindResource. FindResource searches parentValues in order, then
 * the current application's resources, and throws if the key is found nowhere, so the template can
 * only be built where both converter keys resolve.
 */
using System.Collections.Generic;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using Xamarin.Forms;

namespace DalriRia.Views.Career
{
    public partial class Career
    {
        private sealed partial class CareerRowTemplate
        {
            /// <summary>
            /// Each call builds a new cell, grid and set of labels, so rows never share controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new NativeViewCell();
                var grid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(0)
                };
                // Four columns of 25 star each split the width evenly, e.g. 400 units gives 100
                // per column; only their ratio matters.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                // The row height comes from AnimationCLS.CareerRepoRowHeight rather than from
                // content, so every row has the same height.
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.CareerRepoRowHeight });

                var dateLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = App.DefaultFontSize12
                };
                // The converter is looked up once, while the template is built; a missing key
                // throws KeyNotFoundException here rather than failing later during binding.
                dateLabel.SetBinding(Label.TextProperty, new Binding("StartDate", converter: (IValueConverter)FindResource("ReportDateAndTime"), converterParameter: "Date"));
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 0);
                grid.Children.Add(dateLabel);

                var sessionLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = App.DefaultFontSize12
                };
                sessionLabel.SetBinding(Label.TextProperty, new Binding("Sessionid"));
                Grid.SetRow(sessionLabel, 0);
                Grid.SetColumn(sessionLabel, 1);
                grid.Children.Add(sessionLabel);

                var handsLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = App.DefaultFontSize14
                };
                // The hands column uses the 14 font size, while the other three columns use 12.
                handsLabel.SetBinding(Label.TextProperty, new Binding("HandsCount"));
                Grid.SetRow(handsLabel, 0);
                Grid.SetColumn(handsLabel, 2);
                grid.Children.Add(handsLabel);

                // No TextColor is set because the binding below derives it from Balance.
                var balanceLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = App.DefaultFontSize12
                };
                // "{0:n0}" rounds to no decimals and adds group separators for the current
                // culture, e.g. 12345.6 becomes "12,346" under en-US.
                balanceLabel.SetBinding(Label.TextProperty, new Binding("Balance", stringFormat: "{0:n0}"));
                balanceLabel.SetBinding(Label.TextColorProperty, new Binding("Balance", converter: (IValueConverter)FindResource("ReportChipsColor")));
                Grid.SetRow(balanceLabel, 0);
                Grid.SetColumn(balanceLabel, 3);
                grid.Children.Add(balanceLabel);

                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// The first match wins: each parent is tried as a VisualElement and then as an
            /// Application, and any parent whose Resources is null is skipped.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                    if (parent is Application application && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
                        return applicationValue;
                }
                // If no parent holds the key, the current application is tried; when
                // Application.Current is null, the null-conditional operator makes the lookup fall
                // through to the exception.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var currentValue))
                    return currentValue;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
