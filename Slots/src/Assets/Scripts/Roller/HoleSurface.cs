/*
 * Keeps the world-space lower-left and upper-right corners of a unit quad centred on this
 * transform. They are computed in Start and, when m_isContinueUpdateRectFeild is set, every frame,
 * in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HoleSurface : MonoBehaviour {

    /// <summary>
    /// When false the corners are computed only in Start and go stale if the transform later moves.
    /// </summary>
    public bool m_isContinueUpdateRectFeild = false;

    Vector3 m_leftDownCorner = Vector3.zero;
    Vector3 m_rightUpCorner = Vector3.zero;


    public Vector3 getLeftDown()
    {
        return m_leftDownCorner;
    }

    public Vector3 getRightUp()
    {
        return m_rightUpCorner;
    }

    void updateRectFeild()
    {
        // w = 1 makes the matrix apply translation; at the origin with scale 2 this corner is (-1,
        // -1, 0).
        Vector4 leftLocalPos = this.transform.localToWorldMatrix * new Vector4(-0.5f, -0.5f, 0, 1f);
        m_leftDownCorner = leftLocalPos;

        Vector4 rightLocalPos = this.transform.localToWorldMatrix * new Vector4(0.5f, 0.5f, 0, 1f);
        m_rightUpCorner = rightLocalPos;
    }


    // Use this for initialization
    void Start ()
    {
        updateRectFeild();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (m_isContinueUpdateRectFeild)
        {
            updateRectFeild();
        }
	}
}
