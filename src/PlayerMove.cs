using UnityEngine;
/// <summary>
/// Moves the player by the Horizontal and Vertical axes through the Rigidbody's velocity and turns
/// it to face the way it goes. PlayerAnim reads that velocity for "IsRun".
/// </summary>
public class PlayerMove : MonoBehaviour
{
    public float m_MoveSpeed = 5f;//移动速度
    private Rigidbody m_PlayerRig;
    void Start()
    {
        m_PlayerRig = GetComponent<Rigidbody>();
    }
    void Update()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        m_PlayerRig.velocity = dir * m_MoveSpeed;
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(dir);//朝向移动方向
        }
    }
}
