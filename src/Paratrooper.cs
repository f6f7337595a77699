/// <summary>
/// The infiltrators' transport: flies as a stealth bomber does; its troops put the epicenter
/// nation out of action.
/// </summary>
public class Paratrooper : StealthBomber
{
}
