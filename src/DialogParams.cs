/// <summary>
/// Plain data holders that share an empty base type, so one parameter of that type can carry any
/// subclass's public fields.
/// </summary>
public class DialogParams {
	public DialogParams () {

	}
}

public class BuyFighterDialogParams : DialogParams 
{
	public int FighterIndex;
}

public class ShowIAPCharacterDialogParams : DialogParams 
{
	public string SkinName;
	public int IAPIndex;
	public DialogIndex PackDialog;
}

public class MessageDialogParams : DialogParams 
{
	public string msg;
	public System.Action OnButtonOK;
}

public class MessageWithOptionDialogParams : DialogParams
{
	public string msg;
	/// <summary>
	/// Unassigned delegate fields stay null, so whoever invokes either callback must check for null
	/// first.
	/// </summary>
	public System.Action OnOptionButton;
	public System.Action OnBackButton;
	public string option;
	public string defaultOption;
	public bool isWatchAds;
}

public class BuyZeniDialogParams : DialogParams
{
	public int zeni;
}

public class BuyDiamondDialogParams : DialogParams
{
	public int diamond;
}

public class BuyStarterPackDialogParams : DialogParams
{
	public int zeni;
	public int diamond;
	public string fighter;
}

public class YesNoDialogParams : DialogParams
{
    public string msg;
    /// <summary>
    /// As above, each unassigned callback here is null.
    /// </summary>
    public System.Action OnYesOption;
    public System.Action OnNoOption;
}
