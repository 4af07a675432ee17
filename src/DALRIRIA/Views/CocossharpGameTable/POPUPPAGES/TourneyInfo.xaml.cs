/*
 * Shows a popup that lists the details of one tournament. When the page appears, OnSetTourneyData
 * clears the bound rows and awaits GetTourneyInfoData, which sends TourneyId to the web API and
 * deserializes the JSON reply. It then adds label/value rows, with Hebrew labels when the language
 * setting is "he" and English labels otherwise. Callers set TourneyId, and optionally MyRank,
 * before the page is shown. The close button pops the popup stack, and disposal goes through a
 * guarded Dispose pattern.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.Models;
using DalriRia;
using DalriRia.UtilityClasses;
using DalriRia.WebCall;
using Rg.Plugins.Popup.Enums;
using DalriRia.LanguageHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using System.Threading.Tasks;
namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TourneyInfo : PopupPage, IDisposable
{
	public bool IsPageOpen = false;
	/// <summary>
	/// Sent as TourId in the request filter and also shown as the first row.
	/// </summary>
	public string TourneyId = null;
	/// <summary>
	/// Read only while the rows are built; when it is null, the row shows "-".
	/// </summary>
	public string MyRank = null;
	/// <summary>
	/// The row collection bound to TourneyInfoList; it is reused on every appearance, so it is
	/// cleared before each reload.
	/// </summary>
	ObservableCollection<TourneyListClass> TourneyDatalist = new ObservableCollection<TourneyListClass>();
	/// <summary>
	/// Wraps a zero pointer without owning it; only Dispose(bool) touches it.
	/// </summary>
	SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

	public TourneyInfo()
	{
		InitializeComponent();
		FlowDirection = Localization.Current.FlowDirection;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Not awaited because the method is async void; its own catch keeps exceptions from
        // escaping.
        OnSetTourneyData();
    }

	public async void OnSetTourneyData()
	{
		try
		{
            // Clearing first means that a failed or null fetch leaves an empty list instead of
            // stale rows from an earlier opening.
            TourneyDatalist.Clear();
            GetTourneyData ObjTourneyInfo = await GetTourneyInfoData();
			// Null when the web call or the deserialization threw, or when the reply deserialized
			// to null; in those cases no rows are added.
			if (ObjTourneyInfo != null)
			{
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "מזהה טורניר : " : "Tournament ID : ", Value = TourneyId });
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "סוג: " : "Type : ", Value = ObjTourneyInfo.Gametype });
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "גבול: " : "Limit : ", Value = ObjTourneyInfo.Limit });
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "זמן פנייה : " : "Turn Time : ", Value = ObjTourneyInfo.MoveTime });
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "בנק זמן : " : "Time Bank : ", Value = ObjTourneyInfo.BonusTime });
                // Substring(5) drops the first five characters, so "ABCDE12" shows "12". A MyRank
                // shorter than five characters throws, the catch below logs it, and ItemsSource is
                // then not assigned.
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "עמדתי : " : "My Position : ", Value = MyRank != null ? MyRank.Substring(5) : "-"});
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "רמה נוכחית : " : "Current Level : ", Value = ObjTourneyInfo.CurrentLevel });
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "השלב הבא : " : "Next Level : ", Value = ObjTourneyInfo.NextLevel });
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "מקומות בתשלום : " : "Places Paid : ", Value = ObjTourneyInfo.CurrentPlacesPaid});
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "בריכת הפרסים : " : "Prize Pool : ", Value = ObjTourneyInfo.TotalPrize});
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "הערימה הגבוהה ביותר : " : "Highest Stack : ", Value = ObjTourneyInfo.LargestStack});
                TourneyDatalist.Add(new TourneyListClass { HeaderName = SettingsImplementationChanges.Lang == "he" ? "ערימה ממוצעת: " : "Average Stack : ", Value = ObjTourneyInfo.AverageStack});
                // Assigned only after all twelve rows are added.
                TourneyInfoList.ItemsSource = TourneyDatalist;
			}
		}
		catch (Exception EX)
		{
            ModCommon.TraceLog(string.Format("Hand TourneyInfo OnSetTourneyData() {0} {1}", EX.Message, EX.StackTrace));
        }
    }

    async Task<GetTourneyData> GetTourneyInfoData()
    {
		var ObjTourneyInfo = new GetTourneyData();
        try
        {
            TourneyLobbyFilter objfilter = new TourneyLobbyFilter
            {
                TourId = TourneyId
            };
            // The response must be JSON whose fields map onto GetTourneyData.
            string Response = await WebServiceCall.GetDataFromAPI("GetTourneyInfoData", objfilter);
            ObjTourneyInfo = JsonConvert.DeserializeObject<GetTourneyData>(Response);
        }
        catch (Exception e)
        {
            ModCommon.TraceLog("Error TourneyInfo-GetTourneyInfoData " + e.Message);
            // Returning null tells the caller that the fetch failed.
            ObjTourneyInfo = null;
        }
		return ObjTourneyInfo;
    }
	#region "Close buttons ---"
	private void OnBtnClosePopup(System.Object sender, System.EventArgs args)
	{
		// Checking the count avoids popping when no popup is on the stack; PopAsync is not
		// awaited.
		if (PopupNavigation.Instance.PopupStack.Count > 0)
		{
			PopupNavigation.Instance.PopAsync();
		}
	}
    #endregion
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
		// Reset every time the popup leaves view.
		IsPageOpen = false;
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning false leaves the back press unhandled by this page, so the default handling
        // applies.
        return false;
    }

    ~TourneyInfo()
    {
        // The finalizer goes through the public Dispose, which calls Dispose(true) and suppresses
        // further finalization.
        Dispose();
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    private bool disposed = false;
    protected virtual void Dispose(bool disposing)
    {
        // The disposed flag turns repeated Dispose calls into no-ops.
        if (disposed)
            return;
        if (disposing)
        {
            handle.Dispose();
        }
        disposed = true;
    }

}
