/// <summary>
/// Charging events (host messages 9011..9015); the number is charge's charge_event_condition.
/// </summary>
public enum ChargeType
{
    Start = 1,
    Full = 2,
    Value20 = 3,
    Value10 = 4,
    Value5 = 5
}
