// Stand-in for MoellonToolkit: written from its callers in this repository.
namespace MoellonToolkit.CommonDlgs.Defs
{
    /// <summary>
    /// The answer of a dialog. Callers spell one answer several ways: each extra spelling is an
    /// alias of the same value.
    /// </summary>
    public enum CommonDlgResult
    {
        NONE,
        btn1_Yes_Ok,
        Cancel,
        btn3_No,

        OK = btn1_Yes_Ok,
        Ok = btn1_Yes_Ok,
        Buttonok = btn1_Yes_Ok,
        ButtonValid = btn1_Yes_Ok,
        Yes = btn1_Yes_Ok,
        YES = btn1_Yes_Ok,
        ButtonYes = btn1_Yes_Ok,
        ButtonCancel = Cancel
    }

    public enum CommonDlgIcon { Error, Question, Warning }

    public enum CommonDlgButtons
    {
        OK,
        OkCancel,
        YES_NO,
        YesNo = YES_NO
    }

    /// <summary>
    /// Size of a dialog; CommonDlg turns each into a width and a height.
    /// </summary>
    public enum WHSize
    {
        Normal,
        Small,
        Medium,
        Size200x150,
        SMALL = Small,
        MiddleSize = Medium,
        WHS_Middle = Medium
    }

    /// <summary>
    /// One choice of ShowDlgComboChoice, shown by its name and carrying an object.
    /// </summary>
    public class DlgComboChoiceItem
    {
        public DlgComboChoiceItem(string name, object obj)
        {
            Name = name;
            Object = obj;
        }

        public string Name { get; private set; }
        public object Object { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
