/// <summary>
/// How a clothing item is obtained; the number is model_clothes' acquire_condition.
/// </summary>
public enum AcquireCondition
{
    FormByVigor = 1
}
