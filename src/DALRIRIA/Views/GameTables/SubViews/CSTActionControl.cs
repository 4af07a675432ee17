/*
 * Builds a Xamarin.Forms Grid of small player action panels: away and stand-up, sit back, winning
 * text, show or muck, run it twice, blind posting, wait list and invite friends. The constructor
 * builds every panel once and sets BindingContext to the control itself. Each panel's IsVisible is
 * bound to the ControlPNLType property through StringToBooleanConverter, and each panel passes its
 * own name as the converter parameter. Every button sends its ButtonType and value through one
 * private handler to OnButtonClickEvent. When ControlPNLType is set to one of several prompt
 * panels, a 10-second timer starts that sets it back to HIDEPANEL, unless a later change cancels
 * the timer first.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using DalriRia.LanguageHelpers;
using DalriRia.Templates;
using DalriRia.UtilityClasses;
using Xamarin.Forms;

namespace DalriRia.Views.GameTables.SubViews
{
    /// <summary>
    /// Panels are added to the grid without Grid.Row or Grid.Column, so they all sit in row 0,
    /// column 0 and overlap. The IsVisible bindings decide which panel is seen, and if several are
    /// visible at once, the one added later is drawn over the earlier ones.
    /// </summary>
    public class CSTActionControl : Grid, IDisposable
    {

        #region Bindable Property For Actions

        /// <summary>
        /// Selects which panel is visible. TwoWay mode lets the HIDEPANEL reset from the 10-second
        /// timer in OnPropertyChanged flow back to a bound source. propertyChanged runs
        /// OnPropertyChanged each time the value changes, including the reset that the timer makes.
        /// </summary>
        public static readonly BindableProperty ActionControlPNLType =
            BindableProperty.Create(propertyName: nameof(ControlPNLType),
                returnType: typeof(GameActionPanel),
                declaringType: typeof(CSTActionControl),
                defaultValue: GameActionPanel.HIDEPANEL,
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: OnPropertyChanged);

        /// <summary>
        /// This property has no propertyChanged callback. The stand-up button is hidden only in the
        /// CLR setter of IsTourney, so a value that arrives through a binding, which calls SetValue
        /// directly, does not hide it.
        /// </summary>
        public static readonly BindableProperty IsTourneyProperty =
            BindableProperty.Create(propertyName: nameof(IsTourney),
                returnType: typeof(bool),
                declaringType: typeof(CSTActionControl),
                defaultValue: false,
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null);

        /// <summary>
        /// Text for the winning panel's label. lblWiningText binds to it by the string path
        /// "WinningText", so renaming the property also means changing that path. The default is an
        /// empty string.
        /// </summary>
        public static readonly BindableProperty WinningTextType =
          BindableProperty.Create(propertyName: nameof(WinningText),
              returnType: typeof(string),
              declaringType: typeof(CSTActionControl),
              defaultValue: "",
              defaultBindingMode: BindingMode.TwoWay,
              validateValue: null);

        /// <summary>
        /// Amount stored as a double with default 0.0. Unlike ControlPNLType, it has no change
        /// callback, so setting it runs no code in this class beyond normal bindable-property
        /// notification.
        /// </summary>
        public static readonly BindableProperty PostBBAmountType =
           BindableProperty.Create(propertyName: nameof(PostBBAmount),
               returnType: typeof(double),
               declaringType: typeof(CSTActionControl),
               defaultValue: 0.0,
               defaultBindingMode: BindingMode.TwoWay,
               validateValue: null);

        /// <summary>
        /// Stored as a double with default 0.0, the same way as PostBBAmountType, and with no
        /// change callback.
        /// </summary>
        public static readonly BindableProperty PostSBAmountType =
           BindableProperty.Create(propertyName: nameof(PostSBAmount),
               returnType: typeof(double),
               declaringType: typeof(CSTActionControl),
               defaultValue: 0.0,
               defaultBindingMode: BindingMode.TwoWay,
               validateValue: null);

        /// <summary>
        /// Text for lblWaitRank in the wait-rank panel, bound by the path "JoinWaitListText". The
        /// default is an empty string.
        /// </summary>
        public static readonly BindableProperty JoinWaitListTextType =
          BindableProperty.Create(propertyName: nameof(JoinWaitListText),
              returnType: typeof(string),
              declaringType: typeof(CSTActionControl),
              defaultValue: "",
              defaultBindingMode: BindingMode.TwoWay,
              validateValue: null);

        #endregion

        #region private Components


        /// <summary>
        /// Horizontal row holding btnIamBack and btnStandUP. It is visible for the converter
        /// parameter "IAMBACKPANEL".
        /// </summary>
        Layout<View> IMGBACKPNL;
        CSTCustomButton btnIamBack, btnStandUP;

        /// <summary>
        /// Single-button panel. Its button raises "SITBACK", and the panel is visible for
        /// "SITBACKPANEL".
        /// </summary>
        Layout<View> SITBACK;
        CSTCustomButton btnSitBack;

        /// <summary>
        /// Label-only panel whose text follows WinningText. It has no buttons, so it never raises
        /// OnButtonClickEvent.
        /// </summary>
        Layout<View> WINNINGPNL;
        Label lblWiningText;

        /// <summary>
        /// Two side-by-side buttons that raise "SHOW" and "MUCK".
        /// </summary>
        Layout<View> SHOWMUCKPNL;
        CSTCustomButton btnShow, btnMuck;

        /// <summary>
        /// Laid out left to right as the accept button ("ACCEPT"), the prompt label and the reject
        /// button ("REJECT").
        /// </summary>
        Layout<View> RITPANEL;
        CSTCustomButton btnRuntwiceAccept, btnRuntwiceReject;
        Label lblRunItTwice;

        /// <summary>
        /// Laid out as the post button ("POSTSB"), a fixed prompt label and a sit-out button.
        /// </summary>
        Layout<View> POSTSBBLINDPANEL;
        CSTCustomButton btnPostSmallBlind;
        CSTCustomButton btnSitoutSB;
        Label lblPostSmallBlind;

        /// <summary>
        /// Same layout as the small-blind panel, but the post button raises "POSTBB".
        /// </summary>
        Layout<View> POSTBBBLINDPANEL;
        CSTCustomButton btnPostBigBlind;
        CSTCustomButton btnSitoutBB;
        Label lblPostBigBlind;

        /// <summary>
        /// One of two missed-blind panels that share the same label and button texts. Here the post
        /// button raises "POSTMSBB".
        /// </summary>
        Layout<View> POSTMISSBLINDPANEL;
        CSTCustomButton btnPostMissedBlind;
        CSTCustomButton btnSitoutMSBB;
        Label lblPostMissedBlind;

        /// <summary>
        /// The second missed-blind panel. Its post button raises "POSTMBBB" and is 330 wide instead
        /// of 310.
        /// </summary>
        Layout<View> POSTMISBBLINDPANEL;
        CSTCustomButton btnPostMissedBBlind;
        CSTCustomButton btnSitoutMSBBB;
        Label lblPostMissedBBlind;

        /// <summary>
        /// Single button that raises "JOINWAITLIST".
        /// </summary>
        Layout<View> JOINWAITLISTPANEL;
        CSTCustomButton btnJoinWaitList;

        /// <summary>
        /// Single button that raises "INVITEFRIEND". OnDisableInviteFriendPanel and SetInviteAll
        /// dim or restore this panel and disable or enable it.
        /// </summary>
        Layout<View> INVITEFRNDPANEL;
        CSTCustomButton btnInviteFriend;


        /// <summary>
        /// Holds the unjoin button ("UNJOINWAITLIST") and a label showing JoinWaitListText.
        /// </summary>
        Layout<View> WAITRANKPANEL;
        CSTCustomButton btnUnJoinWaitList;
        Label lblWaitRank;


        #endregion

        #region Properties        

        /// <summary>
        /// Typed wrapper over ActionControlPNLType. Assigning it goes through SetValue, so both
        /// OnPropertyChanged and every panel's IsVisible binding react.
        /// </summary>
        public GameActionPanel ControlPNLType
        {
            get { return (GameActionPanel)GetValue(ActionControlPNLType); }
            set
            {
                SetValue(ActionControlPNLType, value);
            }
        }

        public bool IsTourney
        {
            get { return (bool)GetValue(IsTourneyProperty); }
            set
            {
                SetValue(IsTourneyProperty, value);
                try
                {
                    // Hiding is done with a one-shot Animate call whose callback ignores its 0 to
                    // 1 value and simply sets IsVisible to false. Setting IsTourney back to false
                    // does not show the button again.
                    if (IsTourney)
                    {
                        btnStandUP.Animate("HIDESTANDUPBUTTON", new Animation(v => btnStandUP.IsVisible = false, 0, 1), 1, 1);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged with message and stack trace. The value has already
                    // been stored by SetValue before the try block runs.
                    ModCommon.TraceLog(String.Format("CSTActionControl - IsTourney {0} {1}", ex.Message, ex.StackTrace));
                }
            }
        }

        public string WinningText
        {
            get { return (string)GetValue(WinningTextType); }
            set
            {
                SetValue(WinningTextType, value);
            }
        }
        public double PostBBAmount
        {
            get { return (double)GetValue(PostBBAmountType); }
            set
            {
                SetValue(PostBBAmountType, value);
            }
        }
        public double PostSBAmount
        {
            get { return (double)GetValue(PostSBAmountType); }
            set
            {
                SetValue(PostSBAmountType, value);
            }
        }

        public string JoinWaitListText
        {
            get { return (string)GetValue(JoinWaitListTextType); }
            set
            {
                SetValue(JoinWaitListTextType, value);
            }
        }

        /// <summary>
        /// Plain auto-property, not a bindable property, so bindings cannot target it and changing
        /// it raises no notification.
        /// </summary>
        public bool IsPlayerSitout { get; set; }

        #endregion

        /// <summary>
        /// Receives (ButtonType, value) from every button in every panel. Three sit-out buttons all
        /// report "SITOUT", so a handler cannot tell from the type alone which blind panel was
        /// showing.
        /// </summary>
        public event ButtonClickDelegate OnButtonClickEvent;

        /// <summary>
        /// Token source for the pending auto-hide delay. It is replaced each time a timed panel is
        /// selected, and the previous source is cancelled first.
        /// </summary>
        CancellationTokenSource actionPanelCancel;

        /// <summary>
        /// One converter instance shared by every panel's IsVisible binding. Each binding passes
        /// its own panel name as the converter parameter.
        /// </summary>
        StringToBooleanConverter ObjStringToBoolConverter = new StringToBooleanConverter();

        /// <summary>
        /// Used only while the panels are built, to fetch display texts by key for buttons and
        /// labels.
        /// </summary>
        TranslateExtension translateExtension = new TranslateExtension();

        public CSTActionControl()
        {
            // Points every string-path binding in this class, such as "ControlPNLType",
            // "WinningText" and "JoinWaitListText", at this control's own properties.
            BindingContext = this;

            // Build order sets the child order in the grid, so if two panels are visible at once,
            // the later one lies above the earlier one.
            IAmWaitingPanel();
            SITBACKPanel();
            WinningPanel();

            SHOWMUCKPanel();
            RITPanel();

            POSTSBBLINDPanel();
            POSTBBBLINDPanel();
            POSTMISSBLINDPanel();
            POSTMISBBLINDPanel();
            JOINWAITLISTPanel();
            INVITEFRNDPanel();
            WAITRANKPanel();

            // The grid is centred horizontally in its parent and takes extra space, and the margin
            // keeps 10 units clear on the left and right.
            HorizontalOptions = LayoutOptions.CenterAndExpand;
            Margin = new Thickness(10, 0, 10, 0);
        }

        #region Action Control Panels

        public void IAmWaitingPanel()
        {
            IMGBACKPNL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // Texts are translated once here and are not bound, so they keep the language that was
            // active when the control was created. Sizes come from App.ConvertWidthPixelsToDp(310)
            // and App.ConvertHeightPixelsToDp(115).
            btnIamBack = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblIamback")),
                ButtonType = "BACK",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // Every button goes through btn_OnButtonClickClicked, which passes the button's type
            // and value unchanged to OnButtonClickEvent.
            btnIamBack.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);

            IMGBACKPNL.Children.Add(btnIamBack);

            btnStandUP = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblStandup")),
                ButtonType = "STANDUP",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnStandUP.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            IMGBACKPNL.Children.Add(btnStandUP);

            // Panel visibility follows ControlPNLType through the shared converter, with
            // "IAMBACKPANEL" as the parameter. Code here never sets the panel's IsVisible
            // directly.
            IMGBACKPNL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "IAMBACKPANEL"));

            // Added without a row or column, so the panel shares cell 0,0 with all the others.
            Children.Add(IMGBACKPNL);
        }
        /// <summary>
        /// Builds the single sit-back button panel. It is wired and bound the same way as the away
        /// panel.
        /// </summary>
        public void SITBACKPanel()
        {
            SITBACK = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnSitBack = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblSitBack")),
                ButtonType = "SITBACK",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnSitBack.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            SITBACK.Children.Add(btnSitBack);


            // Visible for the converter parameter "SITBACKPANEL".
            SITBACK.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "SITBACKPANEL"));

            Children.Add(SITBACK);
        }
        /// <summary>
        /// Builds the panel that shows only the winning text. It takes no input.
        /// </summary>
        public void WinningPanel()
        {
            WINNINGPNL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };



            lblWiningText = new Label
            {
                TextColor = Color.WhiteSmoke,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Because BindingContext is this control, setting WinningText updates this label at
            // once.
            lblWiningText.SetBinding(Label.TextProperty, "WinningText");
            WINNINGPNL.Children.Add(lblWiningText);

            // Visible for the converter parameter "WININGPANEL", spelled that way in the binding.
            WINNINGPNL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "WININGPANEL"));

            Children.Add(WINNINGPNL);
        }

        /// <summary>
        /// Builds the show and muck choice as two buttons of the same size.
        /// </summary>
        public void SHOWMUCKPanel()
        {
            SHOWMUCKPNL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnShow = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblShow")),
                ButtonType = "SHOW",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnShow.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            SHOWMUCKPNL.Children.Add(btnShow);

            btnMuck = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblMuck")),
                ButtonType = "MUCK",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnMuck.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            SHOWMUCKPNL.Children.Add(btnMuck);

            // Visible for "SHOWMUCKPANEL", which is one of the timed panels hidden again after 10
            // seconds.
            SHOWMUCKPNL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "SHOWMUCKPANEL"));

            Children.Add(SHOWMUCKPNL);
        }
        /// <summary>
        /// Builds the run-it-twice prompt with the question between the two answer buttons.
        /// </summary>
        public void RITPanel()
        {
            RITPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // No layout options are set on these buttons, unlike the away and wait-list panels, so
            // they use the StackLayout's default child options.
            btnRuntwiceAccept = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblYes")),
                ButtonType = "ACCEPT",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnRuntwiceAccept.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            RITPANEL.Children.Add(btnRuntwiceAccept);


            // The prompt text is translated once at build time and uses App.DefaultFontSize12.
            lblRunItTwice = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Convert.ToString(translateExtension.TranslateTextValue("lblWRIT")),
                FontSize = App.DefaultFontSize12
            };
            RITPANEL.Children.Add(lblRunItTwice);


            btnRuntwiceReject = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblNo")),
                ButtonType = "REJECT",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnRuntwiceReject.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            RITPANEL.Children.Add(btnRuntwiceReject);

            // Visible for "RITPANEL", which is also a timed panel.
            RITPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "RITPANEL"));

            Children.Add(RITPANEL);
        }

        /// <summary>
        /// Builds the small-blind prompt: the post button on the left, the text in the middle and
        /// sit-out on the right.
        /// </summary>
        public void POSTSBBLINDPanel()
        {
            POSTSBBLINDPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnPostSmallBlind = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblPostSB")),
                ButtonType = "POSTSB",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnPostSmallBlind.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTSBBLINDPANEL.Children.Add(btnPostSmallBlind);

            lblPostSmallBlind = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Convert.ToString(translateExtension.TranslateTextValue("lblPostSmallBlind")),
                FontSize = App.DefaultFontSize12
            };
            POSTSBBLINDPANEL.Children.Add(lblPostSmallBlind);

            // Uses the same "SITOUT" type as the sit-out buttons in the other blind panels.
            btnSitoutSB = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblSitOut")),
                ButtonType = "SITOUT",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnSitoutSB.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTSBBLINDPANEL.Children.Add(btnSitoutSB);

            // Visible for "POSTSBBLINDPANEL", which is a timed panel.
            POSTSBBLINDPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "POSTSBBLINDPANEL"));

            Children.Add(POSTSBBLINDPANEL);
        }
        /// <summary>
        /// Builds the big-blind prompt with the same three-part layout as the small-blind one.
        /// </summary>
        public void POSTBBBLINDPanel()
        {
            POSTBBBLINDPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnPostBigBlind = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblPostBB")),
                ButtonType = "POSTBB",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnPostBigBlind.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTBBBLINDPANEL.Children.Add(btnPostBigBlind);


            lblPostBigBlind = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Convert.ToString(translateExtension.TranslateTextValue("lblPostBigBlind")),
                FontSize = App.DefaultFontSize12
            };
            POSTBBBLINDPANEL.Children.Add(lblPostBigBlind);



            btnSitoutBB = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblSitOut")),
                ButtonType = "SITOUT",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnSitoutBB.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTBBBLINDPANEL.Children.Add(btnSitoutBB);


            // Visible for "POSTBBBLINDPANEL", which is a timed panel.
            POSTBBBLINDPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "POSTBBBLINDPANEL"));

            Children.Add(POSTBBBLINDPANEL);
        }
        /// <summary>
        /// Builds the first missed-blind prompt.
        /// </summary>
        public void POSTMISSBLINDPanel()
        {
            POSTMISSBLINDPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // Raises "POSTMSBB". Compare "POSTMBBB" from the similar panel built next.
            btnPostMissedBlind = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblPostBlind")),
                ButtonType = "POSTMSBB",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnPostMissedBlind.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTMISSBLINDPANEL.Children.Add(btnPostMissedBlind);

            lblPostMissedBlind = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Convert.ToString(translateExtension.TranslateTextValue("lblPostMissedBlind")),
                FontSize = App.DefaultFontSize12
            };
            POSTMISSBLINDPANEL.Children.Add(lblPostMissedBlind);


            btnSitoutMSBB = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblSitOut")),
                ButtonType = "SITOUT",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnSitoutMSBB.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTMISSBLINDPANEL.Children.Add(btnSitoutMSBB);


            // Visible for "POSTMISSBLINDPANEL", which is a timed panel.
            POSTMISSBLINDPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "POSTMISSBLINDPANEL"));

            Children.Add(POSTMISSBLINDPANEL);
        }
        /// <summary>
        /// Builds the second missed-blind prompt. It uses the same texts as the first but has its
        /// own post type and button width.
        /// </summary>
        public void POSTMISBBLINDPanel()
        {
            POSTMISBBLINDPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // 330 wide rather than the 310 used by every other button, and raises "POSTMBBB".
            btnPostMissedBBlind = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblPostBlind")),
                ButtonType = "POSTMBBB",
                WidthRequest = App.ConvertWidthPixelsToDp(330),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnPostMissedBBlind.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTMISBBLINDPANEL.Children.Add(btnPostMissedBBlind);


            lblPostMissedBBlind = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Convert.ToString(translateExtension.TranslateTextValue("lblPostMissedBlind")),
                FontSize = App.DefaultFontSize12
            };
            POSTMISBBLINDPANEL.Children.Add(lblPostMissedBBlind);


            btnSitoutMSBBB = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblSitOut")),
                ButtonType = "SITOUT",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),
            };
            btnSitoutMSBBB.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            POSTMISBBLINDPANEL.Children.Add(btnSitoutMSBBB);

            // Visible for "POSTMISBBLINDPANEL", which is a timed panel.
            POSTMISBBLINDPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "POSTMISBBLINDPANEL"));

            Children.Add(POSTMISBBLINDPANEL);
        }

        /// <summary>
        /// Builds the single join-wait-list button panel.
        /// </summary>
        public void JOINWAITLISTPanel()
        {
            JOINWAITLISTPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnJoinWaitList = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblJoinWaitList")),
                ButtonType = "JOINWAITLIST",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnJoinWaitList.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);

            JOINWAITLISTPANEL.Children.Add(btnJoinWaitList);

            // Visible for "JOINWAITLISTPANEL". It is not in the timed set, so it stays visible
            // until ControlPNLType changes.
            JOINWAITLISTPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "JOINWAITLISTPANEL"));

            Children.Add(JOINWAITLISTPANEL);
        }

        /// <summary>
        /// Builds the invite-friends panel. Its enabled state and opacity are changed later by
        /// OnDisableInviteFriendPanel and SetInviteAll.
        /// </summary>
        public void INVITEFRNDPanel()
        {
            INVITEFRNDPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnInviteFriend = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblInviteFriends")),
                ButtonType = "INVITEFRIEND",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnInviteFriend.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);

            INVITEFRNDPANEL.Children.Add(btnInviteFriend);

            // Visible for the converter parameter "INVITEFRIENDPANEL".
            INVITEFRNDPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "INVITEFRIENDPANEL"));

            Children.Add(INVITEFRNDPANEL);
        }


        /// <summary>
        /// Builds the panel shown while waiting in the list: an unjoin button plus a label with the
        /// current rank text.
        /// </summary>
        public void WAITRANKPanel()
        {
            WAITRANKPANEL = new StackLayout()
            {
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            btnUnJoinWaitList = new CSTCustomButton
            {
                ImageSource = "ActionBtn_Blue.png",
                ButtonText = Convert.ToString(translateExtension.TranslateTextValue("lblUnJoin")),
                ButtonType = "UNJOINWAITLIST",
                WidthRequest = App.ConvertWidthPixelsToDp(310),
                HeightRequest = App.ConvertHeightPixelsToDp(115),

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            btnUnJoinWaitList.OnButtonClickClicked += (actionType, actionValue) => btn_OnButtonClickClicked(actionType, actionValue);
            WAITRANKPANEL.Children.Add(btnUnJoinWaitList);

            lblWaitRank = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize12
            };
            // The rank text arrives through JoinWaitListText, which the host sets as the rank
            // changes.
            lblWaitRank.SetBinding(Label.TextProperty, new Binding("JoinWaitListText"));
            WAITRANKPANEL.Children.Add(lblWaitRank);

            // Visible for "WAITRANKPANEL", which is not timed.
            WAITRANKPANEL.SetBinding(IsVisibleProperty, new Binding("ControlPNLType", converter: ObjStringToBoolConverter, converterParameter: "WAITRANKPANEL"));

            Children.Add(WAITRANKPANEL);
        }
        #endregion


        #region Events

        /// <summary>
        /// Calls Invoke on OnButtonClickEvent with no null check, so at least one subscriber must
        /// be attached before any button can be tapped.
        /// </summary>
        private void btn_OnButtonClickClicked(string ActionType, double ActionValue)
        {
            OnButtonClickEvent.Invoke(ActionType, ActionValue);
        }

        /// <summary>
        /// Passing true dims the invite panel to 0.6 opacity, disables it, and schedules
        /// SetInviteAll to restore both after 60 seconds. Passing false restores them at once.
        /// </summary>
        public void OnDisableInviteFriendPanel(bool IsDisable)
        {
            try
            {
                if (IsDisable)
                {
                    // Each change is made by a one-shot Animate call whose callback sets the value
                    // outright, so the change is applied through the animation system instead of
                    // being assigned here.
                    INVITEFRNDPANEL.Animate("INVITEALLOPACITY", new Animation(v => INVITEFRNDPANEL.Opacity = 0.6, 0, 1), 1, 1, Easing.Linear);
                    INVITEFRNDPANEL.Animate("DISABLEINVITEALL", new Animation(v => INVITEFRNDPANEL.IsEnabled = false, 0, 1), 1, 1, Easing.Linear);

                    // The delay has no cancellation token, so enabling in the meantime does not
                    // stop it. Each disabling call schedules its own re-enable 60 seconds after
                    // that call.
                    Task.Delay(60000).ContinueWith(t => SetInviteAll());
                }
                else
                {
                    INVITEFRNDPANEL.Animate("INVITEALLOPACITY", new Animation(v => INVITEFRNDPANEL.Opacity = 1, 0, 1), 1, 1, Easing.Linear);
                    INVITEFRNDPANEL.Animate("ENABLEINVITEALL", new Animation(v => INVITEFRNDPANEL.IsEnabled = true, 0, 1), 1, 1, Easing.Linear);
                }
            }
            catch (Exception ex)
            {
                // Only logs the error. The panel may be left in whatever state the animations had
                // reached.
                ModCommon.TraceLog("Error CSTActionControl OnDisableInviteFriendPanel " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Restores full opacity and enables the invite panel, the same steps as
        /// OnDisableInviteFriendPanel(false). Errors are swallowed without logging.
        /// </summary>
        public void SetInviteAll()
        {
            try
            {
                INVITEFRNDPANEL.Animate("INVITEALLOPACITY", new Animation(v => INVITEFRNDPANEL.Opacity = 1, 0, 1), 1, 1, Easing.Linear);
                INVITEFRNDPANEL.Animate("ENABLEINVITEALL", new Animation(v => INVITEFRNDPANEL.IsEnabled = true, 0, 1), 1, 1, Easing.Linear);

            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region PropertyChanged

        /// <summary>
        /// Runs after each change of ControlPNLType. For prompt panels, it restarts a 10-second
        /// timer that sets HIDEPANEL, and any other value cancels a pending timer. Example:
        /// SHOWMUCKPANEL at 0 s, then RITPANEL at 4 s, cancels the first delay and hides RITPANEL
        /// at 14 s. If HIDEPANEL is set at 6 s instead, the timer is cancelled and nothing else
        /// fires.
        /// </summary>
        private static async void OnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                // Reads the stored property, which already holds the new value when this callback
                // runs. ADDONPANEL and REUBUYPANEL are timed here as well.
                if (((CSTActionControl)bindable).ControlPNLType == GameActionPanel.ADDONPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.REUBUYPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.POSTBBBLINDPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.POSTSBBLINDPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.RITPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.SHOWMUCKPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.POSTMISBBLINDPANEL ||
                    ((CSTActionControl)bindable).ControlPNLType == GameActionPanel.POSTMISSBLINDPANEL)
                {

                    ((CSTActionControl)bindable).actionPanelCancel?.Cancel();
                    ((CSTActionControl)bindable).actionPanelCancel = new CancellationTokenSource();
                    // Cancelling the token makes this await throw TaskCanceledException, which the
                    // empty catch absorbs, so the reset that follows is skipped. When the reset
                    // does run, it re-enters this method with HIDEPANEL and takes the else branch.
                    await Task.Delay(10000, ((CSTActionControl)bindable).actionPanelCancel.Token);
                    ((CSTActionControl)bindable).ControlPNLType = GameActionPanel.HIDEPANEL;
                }
                else
                {
                    // Cancels any pending timer, so that a panel chosen later, such as
                    // WAITRANKPANEL, is not hidden by an older delay.
                    if (((CSTActionControl)bindable).actionPanelCancel != null)
                    {
                        ((CSTActionControl)bindable).actionPanelCancel.Cancel();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// The finalizer calls the public Dispose, so Dispose(true) runs even during finalization.
        /// The disposed flag keeps repeated calls from doing the work twice.
        /// </summary>
        ~CSTActionControl()
        {
            Dispose();
        }

        // Instantiate a SafeHandle instance.
        SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        // Track whether Dispose has been called.
        bool disposed = false;

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            // Stops the runtime from finalizing an object that has already been disposed by a
            // direct call.
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {

            // Repeat calls return here, so only the first call disposes handle.
            if (disposed)
                return;

            if (disposing)
            {
                // The SafeFileHandle wraps IntPtr.Zero with ownsHandle set to false, so disposing
                // it marks the wrapper closed without releasing any native handle.
                handle.Dispose();
            }

            // Set after the work so that any later Dispose call, including one from the finalizer,
            // takes the early return.
            disposed = true;
        }



        #endregion

    }
}
