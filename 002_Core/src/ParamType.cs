/// <summary>
/// Player values changed through Player.SetParamValue.
/// </summary>
public enum ParamType
{
    LvType,
    ExpType,
    AccompanyDayType,
    AccompanyTimeType,
    AccompanyVigorType,
    LifeValueType,
    AcquaintanceDayType,
    YearType,
    DayType,
    Hour,
    TouchCount,
    GetClothing,
    AccompanyMode,
    Mood,
    AddCard,
    RemoveCard
}
