/*
 * Orbit camera that follows the player. In Update, two-finger gestures change the yaw and pitch
 * angles or the field of view. LateUpdate places the camera m_Distance behind the player along the
 * current rotation.
 */
using UnityEngine;

public class MainCameraMove : MonoBehaviour {
    public EasyJoystick m_easyJoystick;
    public float m_XSpeed = 20f;
    public float m_YSpeed = 20f;
    public float m_Distance = 8f;
    Transform m_PlayerTran;
    float x, y;
    private Vector2 m_OldPos1;
    private Vector2 m_OldPos2;

    private void Start() {
        m_PlayerTran = GameMgr.Instance.Player.transform;
        // The starting angles come from the camera's current rotation, so the first orbit rotation
        // matches the camera's own.
        x = transform.eulerAngles.y;
        y = transform.eulerAngles.x;
    }

    private void Update() {
        if (Input.touchCount > 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Stationary && Input.GetTouch(1).phase == TouchPhase.Moved) {
                // Holding one finger still and moving the other rotates the view; with the default
                // speed, an axis value of 1 adds 1 × 20 × 0.02 = 0.4 to the yaw.
                x += Input.GetAxis("Mouse X") * m_XSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * m_YSpeed * 0.02f;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved) {
                Vector2 tempPos1 = Input.GetTouch(0).position;
                Vector2 tempPos2 = Input.GetTouch(1).position;
                // The old positions start at zero and are updated only during pinches, so each
                // comparison uses the positions from the last pinch frame.
                if (IsEnlarge(m_OldPos1, m_OldPos2, tempPos1, tempPos2)) {
                    // m_Distance is also the field-of-view step, so each pinch frame changes the
                    // field of view by 8 with the default value.
                    Camera.main.fieldOfView += m_Distance;
                } else {
                    Camera.main.fieldOfView -= m_Distance;
                }
                m_OldPos1 = tempPos1;
                m_OldPos2 = tempPos2;
            }
        }
        // Clamps the field of view to the range 30 to 90 every frame.
        if (Camera.main.fieldOfView >= 90f) {
            Camera.main.fieldOfView = 90f;
        } else if (Camera.main.fieldOfView <= 30f) {
            Camera.main.fieldOfView = 30f;
        }
    }

    private void LateUpdate() {
        if (m_PlayerTran) {
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Rotating (0, 0, -distance) puts the camera behind the player along its view
            // direction.
            Vector3 position = rotation * new Vector3(0, 0, -m_Distance) + m_PlayerTran.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    private bool IsEnlarge(Vector2 oldPos1, Vector2 oldPos2, Vector2 newPos1, Vector2 newPos2) {
        // Squared lengths are enough to decide which finger spread is larger.
        float oldmagnitude = Vector2.SqrMagnitude(oldPos1 - oldPos2);
        float newmagnitude = Vector2.SqrMagnitude(newPos1 - newPos2);
        if (oldmagnitude < newmagnitude) {
            return true;
        } else {
            return false;
        }
    }
}
