/*
 * Each frame, the runner is kept upright and animated while airborne, and the camera follows it in
 * x and z. Two lane pairs and a pair of grass tiles are leapfrogged ahead of the camera, and mouse
 * drags are read as swipes. Only an upward swipe changes motion; the other directions just print.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Player : MonoBehaviour {
    public Transform[] lane;
    public Transform[] grass;
    public Transform empty;
    public float distance;
    Transform mainCam;
    Vector3 previousMouse;
    public bool jump;
    public Player() {
    }
    public virtual void Start()
    {
        mainCam = GameObject.Find("Main Camera").transform;
    }
    
    public virtual void Update()
    {
        // Forcing identity rotation discards any rotation the rigidbody picked up. It also keeps
        // transform.forward along world z for the grounded speed reset.
        transform.rotation = Quaternion.identity;
        if (transform.position.y > 0.18f)
        {
            this.animation.Play(this.animation.clip.name);
        }
        else if (this.rigidbody.velocity.y <= 0)
        {
            // At or below 0.18 and not rising from a jump, the runner counts as grounded, so
            // forward speed is reset to 2 and the jump flag cleared.
            this.rigidbody.velocity = transform.forward * 2;
            jump = false;
        }
        // The camera copies the runner's x, trails it by 0.557413 in z and keeps its own height.
        mainCam.position = new Vector3(transform.position.x, mainCam.position.y, mainCam.position.z);
        mainCam.position = new Vector3(mainCam.position.x, mainCam.position.y, transform.position.z - 0.557413f);
        var ray = new Ray(transform.position, -Vector3.up);
        Debug.DrawLine(ray.origin, ray.GetPoint(distance), Color.green);
        // Once the camera is 16 or more units past lane[0], lane[0] jumps to lane[1]'s z plus 32,
        // and lane[2] moves likewise past lane[3]. For example, with lane[0] at 0, lane[1] at 16
        // and the camera at 16.2, lane[0] goes to 48. Because of the else, at most one pair moves
        // per frame.
        if (mainCam.position.z > lane[0].position.z && Mathf.Abs(mainCam.position.z - lane[0].position.z) >= 16)
        {
            lane[0].position = new Vector3(lane[0].position.x, lane[0].position.y, lane[1].position.z + 32);
            lane[2].position = new Vector3(lane[2].position.x, lane[2].position.y, lane[3].position.z + 32);
        }
        else
        {
            if (mainCam.position.z > lane[1].position.z)
            {
                if (Mathf.Abs(mainCam.position.z - lane[1].position.z) >= 16)
                {
                    lane[1].position = new Vector3(lane[1].position.x, lane[1].position.y, lane[0].position.z + 32);
                    lane[3].position = new Vector3(lane[3].position.x, lane[3].position.y, lane[2].position.z + 32);
                }
            }
        }
        // Grass uses the same 16 and 32 leapfrog rule with a single pair.
        if (mainCam.position.z > grass[0].position.z && Mathf.Abs(mainCam.position.z - grass[0].position.z) >= 16)
        {
            grass[0].position = new Vector3(grass[0].position.x, grass[0].position.y, grass[1].position.z + 32);
        }
        else
        {
            if (mainCam.position.z > grass[1].position.z)
            {
                if (Mathf.Abs(mainCam.position.z - grass[1].position.z) >= 16)
                {
                    grass[1].position = new Vector3(grass[1].position.x, grass[1].position.y, grass[0].position.z + 32);
                }
            }
        }
        // A drag start is recorded only on a grounded press. Otherwise previousMouse keeps its
        // value, which is zero at first and after a jump.
        if (Input.GetMouseButtonDown(0))
        {
            if (transform.position.y <= 0.18f)
            {
                previousMouse = Input.mousePosition;
            }
        }
        if (Input.GetMouseButton(0))
        {
            // Drags of 10 pixels or less are ignored, and a zero previousMouse skips swipe
            // handling entirely.
            if ((previousMouse - Input.mousePosition).magnitude > 10)
            {
                if (previousMouse != Vector3.zero)
                {
                    // Right and left are tested first and return on moves within 45 degrees of
                    // horizontal. A drag at exactly 45 degrees therefore counts as sideways.
                    if (previousMouse.x < Input.mousePosition.x)
                    {
                        if (Vector2.Angle(Vector2.right, new Vector2(Input.mousePosition.x, Input.mousePosition.y) - new Vector2(previousMouse.x, previousMouse.y)) <= 45)
                        {
                            print("Jump Right");
                            return;
                        }
                    }
                    if (previousMouse.x > Input.mousePosition.x)
                    {
                        if (Vector2.Angle(-Vector2.right, new Vector2(Input.mousePosition.x, Input.mousePosition.y) - new Vector2(previousMouse.x, previousMouse.y)) <= 45)
                        {
                            print("Jump Left");
                            return;
                        }
                    }
                    if (previousMouse.y < Input.mousePosition.y)
                    {
                        // An angle from straight down above 45 degrees means the drag is not
                        // mostly downward. For example, a drag of (5, 20) measures about 166
                        // degrees and jumps.
                        if (Vector2.Angle(-Vector2.up, new Vector2(Input.mousePosition.x, Input.mousePosition.y) - new Vector2(previousMouse.x, previousMouse.y)) > 45)
                        {
                            print("Jump Up");
                            // Zeroing previousMouse stops the same held drag from retriggering
                            // until a new grounded press.
                            this.rigidbody.velocity = empty.forward * 4;
                            previousMouse = Vector3.zero;
                            jump = true;
                            return;
                        }
                    }
                    if (previousMouse.y > Input.mousePosition.y)
                    {
                        // Slide only prints; it leaves velocity and jump unchanged.
                        if (Vector2.Angle(Vector2.up, new Vector2(Input.mousePosition.x, Input.mousePosition.y) - new Vector2(previousMouse.x, previousMouse.y)) > 45)
                        {
                            print("Slide");
                        }
                    }
                }
            }
        }
    }
    
    public virtual void Main() {
    }
}
