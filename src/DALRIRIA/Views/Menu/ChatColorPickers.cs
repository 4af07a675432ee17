namespace DalriRia.Views.Menu
{
    public delegate void FontSizeCommandDelegate(string FontSize);

    public delegate void WinningTextColorCommandDelegate(string ColorCode);

    /// <summary>
    /// The dealer's chat colour: the colour grid of WinningTextColorPicker
    /// </summary>
    public class DealerColorPicker : WinningTextColorPicker
    {
        public event WinningTextColorCommandDelegate DealerColorCommand
        {
            add { WinningColorCommand += value; }
            remove { WinningColorCommand -= value; }
        }

        public void GetDColorList()
        {
            GetWTColorList();
        }
    }

    /// <summary>
    /// The players' chat colour: the colour grid of WinningTextColorPicker
    /// </summary>
    public class PlayerColorPicker : WinningTextColorPicker
    {
        public event WinningTextColorCommandDelegate PlayerColorCommand
        {
            add { WinningColorCommand += value; }
            remove { WinningColorCommand -= value; }
        }

        public void GetPColorList()
        {
            GetWTColorList();
        }
    }
}
