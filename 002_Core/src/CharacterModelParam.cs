/// <summary>
/// The character's model: its model_clothes row and the model name its avatar was made from.
/// </summary>
public class CharacterModelParam
{
    public model_clothesData ModelData;
    public string ModelName = string.Empty;

    public void Reset()
    {
        ModelData = default(model_clothesData);
        ModelName = string.Empty;
    }
}
