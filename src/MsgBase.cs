/// <summary>
/// Message handed to a state when it is entered.
/// </summary>
public class MsgBase
{
}
