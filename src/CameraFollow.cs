/*
 * Keeps the camera at a fixed offset from the Player-tagged object, and lets the scroll wheel zoom
 * by changing the main camera's field of view.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Vector3 offset;//摄像机和对象的距离
    private PlayerMove m_PlayerMove;
    public float m_CameraSpeed = 8f;

    void Awake()
    {
    }
    void Start()
    {
        m_PlayerMove = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
        // The offset is taken once from the scene layout, so the camera's starting position
        // relative to the player sets the follow distance for the rest of the session.
        offset = transform.position - m_PlayerMove.transform.position;
    }
    void Update()
    {
        transform.position = m_PlayerMove.transform.position + offset;
        //摄像机距离
        if (Input.GetAxis("Mouse ScrollWheel") != 0f)
        {
            Camera.main.fieldOfView += Input.GetAxis("Mouse ScrollWheel") * m_CameraSpeed;
            // The field of view is clamped to 30–90 degrees. A scroll axis of 0.1 with speed 8
            // widens it by 0.8.
            if (Camera.main.fieldOfView >= 90)
            {
                Camera.main.fieldOfView = 90;
            }
            if (Camera.main.fieldOfView <= 30)
            {
                Camera.main.fieldOfView = 30;
            }
        } 
    }

}
