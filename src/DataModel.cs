/// <summary>
/// A serializable base that gives each data record an ID of type T.
/// </summary>
[System.Serializable]
public class DataModel<T>
{
    public T ID;
}
