/// <summary>
/// The base of the bank's dialogs.
/// </summary>
public class DlgBankBase : DlgBase
{
}
