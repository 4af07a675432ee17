using DalriRia.Views.CocossharpGameTable.POPUPPAGES;

namespace DalriRia.CustomControls
{
    /// <summary>The hand history popup's own row: a player's place, name, action, amount and credit</summary>
    public class PlayerHandHistoryViewModel : HandPlayerDetails
    {
    }
}
