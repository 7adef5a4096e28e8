/*
 * Deferred text popup that stores a message, a colour and an optional position. Play sends it
 * either to the player message display or to a message at a world position.
 */
using UnityEngine;

public class ShowMessageCommand : ICommand{

	private Color color;
	private string msg;
	private Vector3 pos;
    private bool isPlayer;

	public ShowMessageCommand(string msg,Vector3 pos,Color color,bool isPlayer=false){
		this.color = color;
		this.msg = msg;
		this.pos = pos;
        this.isPlayer = isPlayer;
    }

    /// <summary>
    /// With no position given, this constructor sends the message to the player display by default.
    /// </summary>
    public ShowMessageCommand(string msg, Color color,bool isPlayer=true)
    {
        this.color = color;
        this.msg = msg;
        this.isPlayer=isPlayer;
    }

    public void Play()
	{
        if(isPlayer)
        {
            GameFacade.Instance.ShowPlayerMessage(msg, color);
        }
        else
        {
            GameFacade.Instance.ShowMessage(msg, pos, color);
        }
	}
}
