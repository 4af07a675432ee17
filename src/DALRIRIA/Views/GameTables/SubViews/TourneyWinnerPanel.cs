/*
 * Shows a tournament result panel: a background image, a rank icon and a rich-text message built
 * from the tournament name, the player's rank and the amount won. The constructor lays out a
 * three-row grid, and AddMessage fills it on the main thread. AddMessage picks the icon by setting
 * WinnerImageSource, which the icon shows through a binding to the panel itself. For every rank
 * except "1", AddMessage also queues HideWinnerControl to run ten seconds later. Dispose and the
 * finalizer share one guard flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.GameTables.SubViews
{
    /// <summary>
    /// Plain holder for one player's serial number, name, payout and color, all kept as strings
    /// with no parsing or checks.
    /// </summary>
    public class DealDataClass
    {
        public string PlayerSrNo { get; set; }
        public string PlayerName { get; set; }
        public string PlayerPayout { get; set; }
        public string PlayerColor { get; set; }
    }
    public class TourneyWinnerPanel : Grid, IDisposable
    {
        Image WinIcon;
        Label lblMessage;
        /// <summary>
        /// Its default, TourneyWinnerDefault.png, matches the icon's starting Source, so the image
        /// is the same before and after the binding applies.
        /// </summary>
        public static readonly BindableProperty WinnerImageSourceProperty = BindableProperty.Create(nameof(WinnerImageSource), typeof(string), typeof(TourneyWinnerPanel), "TourneyWinnerDefault.png", BindingMode.TwoWay);

        public TourneyWinnerPanel()
        {
            // The panel is its own binding context, so the icon's "WinnerImageSource" binding
            // reads the property declared on this class.
            this.BindingContext = this;

            // The rows and children have to exist before a message can be set, because AddMessage
            // writes to lblMessage.
            AddPanel();

            this.HeightRequest = App.ConvertHeightPixelsToDp(700);
            this.WidthRequest = App.ConvertWidthPixelsToDp(660);
        }

        /// <summary>
        /// Rows use star units, so the three converted heights are weights that split the panel's
        /// height, not fixed sizes. The background spans all rows, the icon sits in row 0 and the
        /// message in row 2, with row 1 as a gap.
        /// </summary>
        public void AddPanel()
        {
            //Insert 1st Row
            this.RowDefinitions.Insert(0, new RowDefinition { Height = new GridLength(App.ConvertHeightPixelsToDp(206), GridUnitType.Star) });

            //Insert 2nd Row
            this.RowDefinitions.Insert(1, new RowDefinition { Height = new GridLength(App.ConvertHeightPixelsToDp(25), GridUnitType.Star) });

            //Insert 3rd Row
            this.RowDefinitions.Insert(2, new RowDefinition { Height = new GridLength(App.ConvertHeightPixelsToDp(369), GridUnitType.Star) });

            //Insert 1st Column
            this.ColumnDefinitions.Insert(0, new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            //Add WINNERr Background
            Image BgMessage = new Image
            {
                Source = "TourneyWinnerBG.png",

                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFill,
                HeightRequest = App.ConvertHeightPixelsToDp(700),
                WidthRequest = App.ConvertWidthPixelsToDp(660)
            };
            // Spanning all three rows puts the background behind the other children, which are
            // added after it.
            Grid.SetRow(BgMessage, 0);
            Grid.SetRowSpan(BgMessage, 3);
            Grid.SetColumn(BgMessage, 0);
            this.Children.Add(BgMessage);

            //Add Winner Icon     
            WinIcon = new Image
            {
                Source = "TourneyWinnerDefault.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Aspect = Aspect.AspectFit,
                HeightRequest = App.ConvertHeightPixelsToDp(194),
                WidthRequest = App.ConvertWidthPixelsToDp(140)
            };
            // The binding replaces the literal Source above as soon as WinnerImageSource changes.
            WinIcon.SetBinding(Image.SourceProperty, new Binding("WinnerImageSource"));
            Grid.SetRow(WinIcon, 0);
            Grid.SetColumn(WinIcon, 0);
            this.Children.Add(WinIcon);


            //Add Message Label
            lblMessage = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(App.ConvertWidthPixelsToDp(30), -5, App.ConvertWidthPixelsToDp(30), 0),                
            };
            // The small negative top margin pulls the text slightly up into the gap row.
            Grid.SetRow(lblMessage, 2);
            Grid.SetColumn(lblMessage, 0);
            this.Children.Add(lblMessage);
        }

        /// <summary>
        /// All three values are compared as strings. Only a WinningAmount of exactly "0" counts as
        /// no prize, so "0.00" is treated as a win.
        /// </summary>
        public void AddMessage(string Tourname, string WinningAmount, string MyRank)
        {
            
            // The whole update is posted to the main thread, so callers on other threads can use
            // it; exceptions are logged, not rethrown.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The default image is set first, so a rank outside 1–3, or a zero prize,
                    // leaves the generic icon. Example: amount "500", rank "2" gives
                    // TourneyWinner2.png, while amount "0", rank "1" keeps the default.
                    WinnerImageSource = "TourneyWinnerDefault.png";
                    if (WinningAmount != "0")
                    {
                        switch (MyRank)
                        {
                            case "1":
                                WinnerImageSource = "TourneyWinner1.png";
                                break;
                            case "2":
                                WinnerImageSource = "TourneyWinner2.png";
                                break;
                            case "3":
                                WinnerImageSource = "TourneyWinner3.png";
                                break;    
                        }
                    }

                    // Create a FormattedString
                    FormattedString formattedString = new FormattedString();

                    // First part of the text
                    formattedString.Spans.Add(new Span
                    {
                        Text = ((SettingsImplementationChanges.Lang == "he") ? "יקירי " : "Dear ") + App.objMainUserViewModel.UserEmail + "\n\n",
                        TextColor = Color.FromHex("#FFD00A"),
                        FontSize = App.DefaultFontSize11
                    });

                    // Second part of the text
                    formattedString.Spans.Add(new Span
                    {
                        Text = (SettingsImplementationChanges.Lang == "he") ? "תודה ששיחקת את " : ("Thank you for playing the "),
                        TextColor = Color.White,
                        FontSize = 13
                    });

                    // Variable values (name, rank, amount) use the blue color and size 16 to stand
                    // out from the white size-13 text around them.
                    formattedString.Spans.Add(new Span { Text = Tourname, TextColor = Color.FromHex("#289FF2"), FontSize = 16 });

                    formattedString.Spans.Add(new Span
                    {
                        Text = (SettingsImplementationChanges.Lang == "he") ? " טורניר\n\nאתה הצבת  " : (" Tournament.\n\nYou placed "),
                        TextColor = Color.White,
                        FontSize = 13
                    });

                    formattedString.Spans.Add(new Span { Text = MyRank, TextColor = Color.FromHex("#289FF2"), FontSize = 16 });

                    // With a prize, the message reports the amount deposited; without one, it ends
                    // with a better-luck line instead.
                    if (WinningAmount != "0")
                    {
                        formattedString.Spans.Add(new Span
                        {
                            Text =  (SettingsImplementationChanges.Lang == "he") ? " בטורניר וניצח " : (" in the tournament and won "),
                            TextColor = Color.White,
                            FontSize = 13
                        });

                        formattedString.Spans.Add(new Span
                        {
                            Text = WinningAmount.ToString(),
                            TextColor = Color.FromHex("#289FF2"),
                            FontSize = 16
                        });

                        formattedString.Spans.Add(new Span
                        {
                            Text = (SettingsImplementationChanges.Lang == "he") ? " אשר הופקד בחשבונך." : " which has been deposited in your account.",
                            TextColor = Color.White,
                            FontSize = 13
                        });
                    } else
                    {
                        formattedString.Spans.Add(new Span
                        {
                            Text = (SettingsImplementationChanges.Lang == "he") ? " בטורניר.\n\nאנו מאחלים לך בהצלחה בפעם הבאה." : " in the tournament.\n\nWe wish you better luck next time.",
                            TextColor = Color.White,
                            FontSize = 13
                        });
                    }

                    // Set the FormattedString as the label's formatted text
                    lblMessage.FormattedText = formattedString;

                    // Only rank "1" keeps the panel showing, since this method queues no hide for
                    // it. Example: rank "3" calls HideWinnerControl about 10000 ms later from a
                    // task continuation.
                    if (MyRank != "1")
                    {
                        Task.Delay(10000).ContinueWith((t) => { HideWinnerControl(); });
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error TournamentWinnerView-AddMessage " + ex.Message);
                }
            });
        }

        public void HideWinnerControl()
        {
            try
            {                
                // The animation callback sets IsVisible to false on each tick. With a length of 1
                // ms, it hides the panel almost at once.
                this.Animate("HIDEWINNERPANEL", new Animation(v => {

                    this.IsVisible = false;

                }), 1, 1, Easing.Linear);
            }
            catch (Exception ex)
            { ModCommon.TraceLog("Error HideWinnerControl " + ex.Message + ex.StackTrace); }
        }

        /// <summary>
        /// A CLR wrapper over WinnerImageSourceProperty, so setting it in code updates the bound
        /// icon.
        /// </summary>
        public String WinnerImageSource
        {
            get => (String)GetValue(WinnerImageSourceProperty);
            set => SetValue(WinnerImageSourceProperty, value);
        }

        #region IDisposable Support
        /// <summary>
        /// The finalizer runs the same path as an explicit Dispose.
        /// </summary>
        ~TourneyWinnerPanel() { Dispose(); }  // the finalizer

        public void Dispose()  // protected Dispose() for overriding, public Dispose() for outside calling.
        {
            Dispose(disposing: true);
            // Stops the finalizer from running again once disposal has already happened.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle set to false, so disposing it releases no native
        /// resource.
        /// </summary>
        private SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing, so Dispose can be called more than once.
            if (disposed)
                return;

            // The handle is disposed only on the disposing path; the flag is set either way.
            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
    }
}
