/*
 * Builds the tournament registration popup in code: four payment rows with radio images, bound
 * buy-in and available values, a hidden ticket picker, action buttons and a ticket note, with taps
 * wired to the class's handlers.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using DalriRia.UtilityClasses;
using DalriRia.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms.Xaml;
using DalriRia.LanguageHelpers;
using DalriRia.Views.ActionButton;

namespace DalriRia.Views.GlobalTournaments
{
	public partial class TournamentRegistration : PopupPage
	{
		Label TournamentFeesLbl, lblTbuyIn, lblTAvailable, LblPayCash, LblTournyChips, LblVIPPoints, LblUseTickets, LblTicketName, LblAvailableTicket;
		/// <summary>
		/// Each option's Btn1 image starts opaque and its Btn2 image transparent, both in the same
		/// grid cell.
		/// </summary>
		Image ImgClosePopup, PopupBG, PayCashBtn1, PayCashBtn2, TourneyChipsBtn1, TourneyChipsBtn2, VIPPointsBtn1, VIPPointsBtn2, UseTicketsBtn1, UseTicketsBtn2, IconSort;
		BoxView PicketBtn, Bx_Note;
		Picker TicketPicker;
		SubmitImage BtnDeposit, BtnCancel, BtnOk;

		private void InitializeComponent()
		{
			string Translate(string key)
			{
				return (string)new TranslateExtension { Text = key }.ProvideValue(null);
			}

			void AddTap(View view, EventHandler handler)
			{
				var tap = new TapGestureRecognizer();
				tap.Tapped += handler;
				view.GestureRecognizers.Add(tap);
			}

			Image CreateRadioButton(string source, double opacity, int row, EventHandler handler)
			{
				var image = new Image
				{
					IsEnabled = false,
					Source = source,
					Opacity = opacity,
					Margin = new Thickness(5, 0, -5, 0),
					WidthRequest = AnimationCLS.Radiobtn1Width,
					HeightRequest = AnimationCLS.Radiobtn1Height,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Start
				};
				Grid.SetRow(image, row);
				Grid.SetColumn(image, 1);
				AddTap(image, handler);
				return image;
			}

			Label CreateOptionLabel(string key, int row, EventHandler handler)
			{
				var label = new Label
				{
					IsEnabled = false,
					Text = Translate(key),
					TextColor = Color.FromHex("#C1BFBF"),
					FontSize = App.DefaultFontSize14,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Start,
					Margin = new Thickness(35, 0, 0, 0)
				};
				Grid.SetRow(label, row);
				Grid.SetColumn(label, 1);
				AddTap(label, handler);
				return label;
			}

			Label CreateValueLabel(int row, int column, BindingBase binding)
			{
				var label = new Label
				{
					LineBreakMode = LineBreakMode.NoWrap,
					FontSize = App.DefaultFontSize12,
					TextColor = Color.FromHex("#38F5FF"),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				Grid.SetRow(label, row);
				Grid.SetColumn(label, column);
				label.SetBinding(Label.TextProperty, binding);
				return label;
			}

			SubmitImage CreateSubmitImage(string source, string key, int column, LayoutOptions horizontalOptions)
			{
				var button = new SubmitImage
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = horizontalOptions,
					LabelText = Translate(key),
					WidthRequest = AnimationCLS.BtnWidth200,
					HeightRequest = AnimationCLS.BtnHeight80
				};
				Grid.SetRow(button, 6);
				Grid.SetColumn(button, column);
				button.SetValue(SubmitImage.RegularSourceProperty, (ImageSource)source);
				button.SetValue(SubmitImage.LabelFontSizeProperty, "15");
				button.SetValue(SubmitImage.RegularScaleProperty, 1d);
				button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
				return button;
			}

			var currencyConverter = new CurrencyConverter();
			Resources = new ResourceDictionary();
			Resources.Add("CurrencyConverter", currencyConverter);

			CloseWhenBackgroundIsClicked = false;
			HasKeyboardOffset = false;
			Animation = new ScaleAnimation
			{
				PositionIn = MoveAnimationOptions.Center,
				PositionOut = MoveAnimationOptions.Center,
				ScaleIn = 1d,
				ScaleOut = 1d,
				DurationIn = 200,
				DurationOut = 200,
				EasingIn = Easing.CubicIn,
				EasingOut = Easing.SpringOut,
				HasBackgroundAnimation = true
			};

			var mainLayout = new RelativeLayout();

			var popupGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
			RelativeLayout.SetHeightConstraint(popupGrid, Constraint.RelativeToParent(parent => parent.Height));
			RelativeLayout.SetWidthConstraint(popupGrid, Constraint.RelativeToParent(parent => parent.Width));
			popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
			popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
			popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
			popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
			popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });
			popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });

			var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0, Padding = new Thickness(0) };
			Grid.SetRow(contentGrid, 1);
			Grid.SetColumn(contentGrid, 1);
			contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46, GridUnitType.Star) });
			contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
			contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
			contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(AnimationCLS.PopupHederHeight) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });

			var popupBackground = new Image { Aspect = Aspect.Fill };
			Grid.SetRow(popupBackground, 0);
			Grid.SetRowSpan(popupBackground, 9);
			Grid.SetColumn(popupBackground, 0);
			Grid.SetColumnSpan(popupBackground, 5);
			popupBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
			contentGrid.Children.Add(popupBackground);

			var popupHeader = new Image { Aspect = Aspect.Fill };
			Grid.SetRow(popupHeader, 0);
			Grid.SetColumn(popupHeader, 0);
			Grid.SetColumnSpan(popupHeader, 5);
			popupHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
			contentGrid.Children.Add(popupHeader);

			TournamentFeesLbl = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.FromHex("#B9B9B9"),
				Text = Translate("TournamentFeesLbl"),
				FontSize = App.DefaultFontSize18
			};
			Grid.SetRow(TournamentFeesLbl, 0);
			Grid.SetColumn(TournamentFeesLbl, 1);
			Grid.SetColumnSpan(TournamentFeesLbl, 3);
			contentGrid.Children.Add(TournamentFeesLbl);

			ImgClosePopup = new Image
			{
				WidthRequest = AnimationCLS.PopupClosebtnWidth,
				HeightRequest = AnimationCLS.PopupClosebtnHeight,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(5, 5, 5, 9)
			};
			Grid.SetRow(ImgClosePopup, 0);
			Grid.SetColumn(ImgClosePopup, 3);
			Grid.SetColumnSpan(ImgClosePopup, 2);
			ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
			AddTap(ImgClosePopup, OnBtnClosePopup);
			contentGrid.Children.Add(ImgClosePopup);

			lblTbuyIn = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.White,
				Text = Translate("lblBuyIn"),
				FontSize = App.DefaultFontSize12
			};
			Grid.SetRow(lblTbuyIn, 1);
			Grid.SetColumn(lblTbuyIn, 2);
			contentGrid.Children.Add(lblTbuyIn);

			lblTAvailable = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.White,
				Text = Translate("lblAvailable"),
				FontSize = App.DefaultFontSize12
			};
			Grid.SetRow(lblTAvailable, 1);
			Grid.SetColumn(lblTAvailable, 3);
			contentGrid.Children.Add(lblTAvailable);

			PopupBG = new Image
			{
				Source = "TourneyRegistrationBG",
				Aspect = Aspect.Fill,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(PopupBG, 2);
			Grid.SetRowSpan(PopupBG, 4);
			Grid.SetColumn(PopupBG, 1);
			Grid.SetColumnSpan(PopupBG, 3);
			contentGrid.Children.Add(PopupBG);

			PayCashBtn1 = CreateRadioButton("RadioBtn1", 1d, 2, OnPayCash);
			contentGrid.Children.Add(PayCashBtn1);
			PayCashBtn2 = CreateRadioButton("RadioBtn2", 0d, 2, OnPayCash);
			contentGrid.Children.Add(PayCashBtn2);
			LblPayCash = CreateOptionLabel("LblPayCash", 2, OnPayCash);
			contentGrid.Children.Add(LblPayCash);
			contentGrid.Children.Add(CreateValueLabel(2, 2, new Binding("BuyIn")));
			contentGrid.Children.Add(CreateValueLabel(2, 3, new Binding("PlayerChipDisplay", converter: currencyConverter, source: App.objMainUserViewModel)));

			TourneyChipsBtn1 = CreateRadioButton("RadioBtn1", 1d, 3, OnPayTourneyChips);
			contentGrid.Children.Add(TourneyChipsBtn1);
			TourneyChipsBtn2 = CreateRadioButton("RadioBtn2", 0d, 3, OnPayTourneyChips);
			contentGrid.Children.Add(TourneyChipsBtn2);
			LblTournyChips = CreateOptionLabel("LblTournyChips", 3, OnPayTourneyChips);
			contentGrid.Children.Add(LblTournyChips);
			contentGrid.Children.Add(CreateValueLabel(3, 2, new Binding("TourneyChips")));
			contentGrid.Children.Add(CreateValueLabel(3, 3, new Binding("PlayerTourneyChips", source: App.objMainUserViewModel)));

			VIPPointsBtn1 = CreateRadioButton("RadioBtn1", 1d, 4, OnPayVIPPoints);
			contentGrid.Children.Add(VIPPointsBtn1);
			VIPPointsBtn2 = CreateRadioButton("RadioBtn2", 0d, 4, OnPayVIPPoints);
			contentGrid.Children.Add(VIPPointsBtn2);
			LblVIPPoints = CreateOptionLabel("lblVIPPoints", 4, OnPayVIPPoints);
			contentGrid.Children.Add(LblVIPPoints);
			contentGrid.Children.Add(CreateValueLabel(4, 2, new Binding("VipPoints")));
			contentGrid.Children.Add(CreateValueLabel(4, 3, new Binding("VIPChips", source: App.objMainUserViewModel)));

			UseTicketsBtn1 = CreateRadioButton("RadioBtn1", 1d, 5, OnUseTickets);
			contentGrid.Children.Add(UseTicketsBtn1);
			UseTicketsBtn2 = CreateRadioButton("RadioBtn2", 0d, 5, OnUseTickets);
			contentGrid.Children.Add(UseTicketsBtn2);
			LblUseTickets = CreateOptionLabel("LblUseTickets", 5, OnUseTickets);
			contentGrid.Children.Add(LblUseTickets);

			PicketBtn = new BoxView
			{
				IsVisible = false,
				WidthRequest = 200,
				HeightRequest = 28,
				BackgroundColor = Color.FromHex("#171717"),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(10, 0, 15, 0)
			};
			Grid.SetRow(PicketBtn, 5);
			Grid.SetColumn(PicketBtn, 2);
			Grid.SetColumnSpan(PicketBtn, 2);
			AddTap(PicketBtn, OnTapSelectTicket);
			contentGrid.Children.Add(PicketBtn);

			LblTicketName = new Label();
			Grid.SetRow(LblTicketName, 5);
			Grid.SetColumn(LblTicketName, 2);
			Grid.SetColumnSpan(LblTicketName, 2);
			LblTicketName.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
			LblTicketName.SetBinding(Label.TextProperty, "TicketName");
			LblTicketName.FontSize = App.DefaultFontSize12;
			LblTicketName.HorizontalOptions = LayoutOptions.StartAndExpand;
			LblTicketName.VerticalOptions = LayoutOptions.Center;
			LblTicketName.Margin = new Thickness(15, 2, 0, 0);
			AddTap(LblTicketName, OnTapSelectTicket);
			contentGrid.Children.Add(LblTicketName);

			IconSort = new Image
			{
				Source = "icon_sort",
				IsVisible = false,
				VerticalOptions = LayoutOptions.Center,
				WidthRequest = AnimationCLS.IconSortWidth,
				HeightRequest = AnimationCLS.IconSortHeight,
				HorizontalOptions = LayoutOptions.End,
				Margin = new Thickness(-15, 0, 15, 0)
			};
			Grid.SetRow(IconSort, 5);
			Grid.SetColumn(IconSort, 3);
			AddTap(IconSort, OnTapSelectTicket);
			contentGrid.Children.Add(IconSort);

			TicketPicker = new Picker
			{
				IsVisible = false,
				TextColor = Color.FromHex("#C1BFBF"),
				Title = "Choose Ticket",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0, 0, 5, 0)
			};
			Grid.SetRow(TicketPicker, 3);
			Grid.SetRowSpan(TicketPicker, 3);
			Grid.SetColumn(TicketPicker, 2);
			Grid.SetColumnSpan(TicketPicker, 2);
			TicketPicker.SelectedIndexChanged += TicketPicker_SelectedIndexChanged;
			contentGrid.Children.Add(TicketPicker);

			BtnDeposit = CreateSubmitImage("BtnBlank_3", "lblDeposit", 1, LayoutOptions.Start);
			BtnDeposit.Completed += OnBtnDepositClick;
			contentGrid.Children.Add(BtnDeposit);

			BtnCancel = CreateSubmitImage("Btn_Blank6", "LblCancel", 1, LayoutOptions.End);
			Grid.SetColumnSpan(BtnCancel, 2);
			BtnCancel.Completed += OnBtnCancel;
			contentGrid.Children.Add(BtnCancel);

			BtnOk = CreateSubmitImage("Btn_Blank6", "lblOK", 3, LayoutOptions.End);
			BtnOk.Completed += OnOK;
			contentGrid.Children.Add(BtnOk);

			Bx_Note = new BoxView
			{
				WidthRequest = 127,
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = Color.FromHex("#171717")
			};
			Grid.SetRow(Bx_Note, 7);
			Grid.SetColumn(Bx_Note, 1);
			Grid.SetColumnSpan(Bx_Note, 3);
			contentGrid.Children.Add(Bx_Note);

			LblAvailableTicket = new Label
			{
				TextColor = Color.FromHex("#FFCE00"),
				FontSize = App.DefaultFontSize12,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(5, 0, 5, 0)
			};
			Grid.SetRow(LblAvailableTicket, 7);
			Grid.SetColumn(LblAvailableTicket, 1);
			Grid.SetColumnSpan(LblAvailableTicket, 3);
			LblAvailableTicket.SetBinding(Label.TextProperty, "RegisterTicketNote");
			contentGrid.Children.Add(LblAvailableTicket);

			popupGrid.Children.Add(contentGrid);
			mainLayout.Children.Add(popupGrid);
			Content = mainLayout;
		}
	}
}
