/*
 * Moves a 2D character over surfaces of any angle by keeping its own gravity direction, myNormal,
 * which follows the surface below it. FixedUpdate pulls the rigidbody along -myNormal on each
 * physics step. Update handles jumps, raycasts along -myNormal to set isGrounded and the target
 * normal, eases rotation toward it, and steps sideways when nothing solid lies ahead. The wall
 * coroutines set jumping, which makes Update return early, and make the body kinematic while they
 * turn it; they then store the new normal and restore physics.
 */
using UnityEngine;
using System.Collections;

public class MyGravityController : MonoBehaviour {
        public bool		isGrounded;
        public bool		isDoubleJumping;
        public bool		isFallingDown;

        private Vector2 surfaceNormal;
        private Vector2 myNormal;
        private float	distGround;

        private bool	jumping = false;
        private float	vertSpeed;
        private float	distSides;

        public float moveSpeed = 6f;
        public float turnSpeed = 90f;
        public float lerpSpeed = 10f;
        public float gravity = 10f;
        public float deltaGround = 0.2f; // character is grounded up to this distance
        public float jumpSpeed = 10f;
        public float doubleJumpSpeed = 10f;
        public float jumpRange = 10f;
        private float	bodySize = 1;
        private bool	canMove = true;


        void Start() {
            myNormal = transform.up; // normal starts as character up direction
            GetComponent<Rigidbody2D>().fixedAngle = true;

             // distance from model center to base is half the height of the collider
            distGround = GetComponent<BoxCollider2D>().size.y / 2;
            // With a collider width of 1 and deltaGround 0.2 this gives 0.5 + 0.2 = 0.7.
            distSides = GetComponent<BoxCollider2D>().size.x / 2 + deltaGround;
        }

        void FixedUpdate() {
            // Scaling by mass makes the acceleration equal to gravity for any mass, so gravity 10
            // gives 10 units/s² along -myNormal.
            GetComponent<Rigidbody2D>().AddForce(-gravity * GetComponent<Rigidbody2D>().mass * myNormal);
        }

        void Update() {
            // While a wall coroutine is turning the body, input, ground checks and rotation easing
            // are skipped so they do not fight its slerp.
            if (jumping) return;

            Debug.DrawRay(transform.position, transform.right);

            // Jump code, could also be done in fixed update, but seems good enough here
            if (Input.GetKeyDown(KeyCode.Z)) {
                    if (isGrounded){
                            GetComponent<Rigidbody2D>().velocity += jumpSpeed * myNormal;
                            isDoubleJumping = false;
                    }

			else{
                            if(isDoubleJumping == false){
                                // The air jump keeps horizontal velocity and replaces the vertical
                                // part, so a fall is cancelled rather than added to.
                                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,doubleJumpSpeed * myNormal.y);
                                isDoubleJumping = true;
                            }
                    }
            }



            Debug.DrawRay(transform.position, -myNormal, Color.red);
            // Cast a ray straight down.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -myNormal);
            // A collider height of 2 with deltaGround 0.2 counts any hit within 1.2 units as
            // grounded.
            isGrounded = hit && hit.distance <= distGround + deltaGround;
            // With nothing below, the target normal falls back to world up, so the character turns
            // upright in midair.
            surfaceNormal = hit ? hit.normal : Vector2.up;

            // Calculate current gravity.
            myNormal = Vector2.Lerp(myNormal, surfaceNormal, lerpSpeed * Time.deltaTime);

            // Rotate the transform to match the normal.
            Vector3 myForward = Vector3.Cross(transform.right, myNormal);
            Quaternion targetRot = Quaternion.LookRotation(myForward, myNormal);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, lerpSpeed * Time.deltaTime);

            // Move the character.
            float inputMove = Input.GetAxis("Horizontal");
            if (inputMove != 0){
                        // The probe has no length limit, so any non-trigger collider in the move
                        // direction stops the step.
                        RaycastHit2D hitFront = Physics2D.Raycast(transform.position, Mathf.Sign(inputMove) * transform.right);
                        if (!hitFront || hitFront.collider.isTrigger)
                                transform.Translate(inputMove * moveSpeed * Time.deltaTime, 0, 0);
                }
        }

        IEnumerator JumpToWall(Vector3 point, Vector3 normal) {
            jumping = true;
            GetComponent<Rigidbody2D>().isKinematic = true;

            Quaternion orgRot = transform.rotation;
            Vector3 myForward = Vector3.Cross(transform.up, normal);
            Quaternion dstRot = Quaternion.LookRotation(myForward, normal);

            float t = 0.0f;
            while (t < 1f) {
                // Adding four times the frame time finishes the turn in about 0.25 s, and
                // WaitForSeconds(0) resumes on the next frame.
                t += Time.deltaTime * 4f;
                transform.rotation = Quaternion.Slerp(orgRot, dstRot, t);
                yield return new WaitForSeconds(0f);
            }

            // The normal changes only after the turn ends, so gravity keeps its old direction
            // during the slerp.
            myNormal = normal;
            GetComponent<Rigidbody2D>().isKinematic = false;
            jumping = false;
        }

        IEnumerator JumpToUpperWall(Vector3 point, Vector3 normal) {
            int transformCount = 0;
            // Makes two attempts, counting one even on a miss; the 0.25 s wait after a hit matches
            // JumpToWall's turn time.
            while (transformCount < 2) {
            if (jumping == false){
                RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right);
                if (hit) {
                    StartCoroutine(JumpToWall(hit.point, hit.normal));
                    yield return new WaitForSeconds(0.25f);
                }
                transformCount++;
            }
            
            yield return new WaitForSeconds(0f);
            }
        }

        IEnumerator JumpToLefterWall(Vector3 point, Vector3 normal) {
            jumping = true;
            GetComponent<Rigidbody2D>().isKinematic = true;
            // Builds the start rotation from only the z and w parts, dropping any tilt out of the
            // 2D plane.
            Quaternion orgRot = new Quaternion(0,0,transform.rotation.z,transform.rotation.w);
            Vector3 myForward = Vector3.Cross(-transform.up, normal);
            Quaternion dstRot = Quaternion.LookRotation(myForward, normal);

            float t = 0.0f;
            while (t < 1f) {
                // Without a multiplier, this turn takes about one second.
                t += Time.deltaTime;
                transform.rotation = Quaternion.Slerp(orgRot, dstRot, t);
                yield return new WaitForSeconds(0f);
            }

            myNormal = normal;
            GetComponent<Rigidbody2D>().isKinematic = false;
            jumping = false;
        }
}
