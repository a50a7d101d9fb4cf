namespace Calsaria.Mts.Controls
{
    /// <summary>
    /// Item of a combo box: the text shown (DisplayMember) and the value it stands for
    /// (ValueMember). The combo boxes bind DisplayMemberPath to "DisplayMember".
    /// </summary>
    public class CComboDisplayValueItem
    {
        public CComboDisplayValueItem(string strDisplayMember, object objValueMember)
        {
            DisplayMember = strDisplayMember;
            ValueMember = objValueMember;
        }

        public string DisplayMember { get; set; }

        public object ValueMember { get; set; }

        public override string ToString()
        {
            return DisplayMember;
        }
    }
}
