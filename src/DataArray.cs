/// <summary>
/// A single serializable array field, the wrapper shape JsonUtility needs for lists.
/// </summary>
[System.Serializable]
public class DataArray<T>
{
    public T[] ListInfo;
}
