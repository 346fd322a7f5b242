namespace DalveTra.CoSoG2.LDD130x
{
    /// <summary>
    /// Interaction logic for LddAnalogInterfacesWindow.xaml
    /// </summary>
    public partial class LddAnalogInterfacesWindow
    {
        /// <summary>
        /// Only loads the XAML; the window adds no behaviour of its own.
        /// </summary>
        public LddAnalogInterfacesWindow()
        {
            InitializeComponent();
        }
    }
}
