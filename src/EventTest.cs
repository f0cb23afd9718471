using UnityEngine;

/// <summary>
/// Logs a message when call is wired to a UI event.
/// </summary>
public class EventTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void call()
    {
        Debug.Log("you triggered me");
    }
}
