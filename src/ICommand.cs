/// <summary>
/// One action that runs when Play is called.
/// </summary>
public interface ICommand
{
    void Play();
}
