/*
 * Lazily created singleton holding two shared flags; Drag sets b_mixing while the Mechine object
 * sits inside its mixing area.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance;
    private GameManager() { }
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }


    public bool b_mixing = false;
    public bool isafterbakeStart = false;

    
}
