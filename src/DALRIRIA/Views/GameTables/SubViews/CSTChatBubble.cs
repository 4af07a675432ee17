/*
 * Builds a fixed-width speech-bubble control: a grey rounded frame holding a small label, with a
 * tail image in a thin row beneath it. The label shows the PlayerChatText bindable property
 * through a binding resolved against the control itself. Dispose releases the held handle once,
 * guarded by a flag.
 */
using System;
using System.Runtime.InteropServices;

using Xamarin.Forms;
using System.Net.Http.Headers;
using Microsoft.Win32.SafeHandles;

namespace DalriRia.Views.GameTables.SubViews
{
	public class CSTChatBubble : Grid, IDisposable
	{
		private Frame frmChatMsg;
		private Label lblChatMsg;
		private Image ChatIcon;



		/// <summary>
		/// Two-way by default and starts as an empty string, so the label is blank until a value is
		/// set.
		/// </summary>
		public static readonly BindableProperty PlayerChatTextProperty =
               BindableProperty.Create("PlayerChatText", typeof(string), typeof(CSTChatBubble), "", defaultBindingMode: BindingMode.TwoWay);


		private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

		private bool disposed;


		public CSTChatBubble()
		{
			// The label's "PlayerChatText" binding resolves against this control only while
			// BindingContext stays set to this object.
			BindingContext = this;
			AddControl();
			RowSpacing = 0;
			ColumnSpacing = 0;
			Padding = 0;
			WidthRequest = 180;
		}

		public void AddControl()
		{
			// Row 0 (55 units) holds the message frame and row 1 (15 units) holds the tail image;
			// both children span the two star columns, so the 10/90 split does not change their
			// width.
			RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(55, GridUnitType.Absolute) });
			RowDefinitions.Insert(1, new RowDefinition() { Height = new GridLength(15, GridUnitType.Absolute) });
			ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });
			ColumnDefinitions.Insert(1, new ColumnDefinition() { Width = new GridLength(90, GridUnitType.Star) });

			// The -1 bottom margin pushes the frame one unit down into the tail row so the two
			// pieces meet.
			frmChatMsg = new Frame
			{
				Margin = new Thickness(0, 1, 0, -1),
				HasShadow = false,
				Padding = 5,
				BackgroundColor = Color.FromHex("#e6e6e6"),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.End,
				CornerRadius = 4
			};


			lblChatMsg = new Label
			{
				FontSize = 11,
				TextColor = Color.FromHex("#010202"),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			lblChatMsg.SetBinding(Label.TextProperty, new Binding("PlayerChatText"));
			frmChatMsg.Content = lblChatMsg;
			SetRow(frmChatMsg, 0);
			SetColumn(frmChatMsg, 0);
			SetColumnSpan(frmChatMsg, 2);

			Children.Add(frmChatMsg);

			ChatIcon = new Image
			{
				Source = "callout_tail.png",
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(-5, 0, 5, 5)
			};
			SetRow(ChatIcon, 1);
			SetColumn(ChatIcon, 0);
			SetColumnSpan(ChatIcon, 2);
			Children.Add(ChatIcon);
		}





		public string PlayerChatText
		{
			get { return (string)GetValue(PlayerChatTextProperty); }
			set { SetValue(PlayerChatTextProperty, value); }
		}
		~CSTChatBubble()
		{
			Dispose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls return here, so the handle is disposed at most once.
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				handle.Dispose();
			}
			disposed = true;
		}
	}
}
