/*
 * Holds a canvas reference in m_CanvasForLogScreenGo; Start and Update do nothing.
 */
using UnityEngine;

public class StartLogScreen : MonoBehaviour
{
    public GameObject m_CanvasForLogScreenGo;

	void Start ()
    {
        
    }
	
	void Update ()
    {

    }
}
