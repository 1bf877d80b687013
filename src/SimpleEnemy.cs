/*
 * Drives an enemy as a small state machine that Update runs on enemyState. Idle does nothing.
 * Warned patrols: it first faces the player, walks at patrollingSpeed, and turns around at walls
 * or ledges found by raycasts. AttackingRange turns toward the player when within 5 units and
 * rotates the eye toward the player. Start caches the player's transform from the GameManager and
 * spawns a sight object that tracks the eye. Die switches to Dead, which has no Update case.
 */
using UnityEngine;

public class SimpleEnemy : MonoBehaviour
{
	public EnemyState enemyState;
	public Animator enemyAnimator;

	public GameObject enemySightObject;
	public Transform eyeTransform;

	public float speed = 5f;
	public float patrollingSpeed = 5f;
	public float movingTime = 5f;
	public float attentionTime = 1f;
	public float attackSpeed = 2f;
	public float visionDistance = 10f;

	public GameObject bullet;
	public Transform shootTransform;
	public float bulletSpeed = 500f;

	private float direction = 0;
	public LayerMask rayCastingLayers;
	private Transform playerTransform;
	private Transform myTransform;
	private Rigidbody2D myRigidbody;
	private RaycastHit2D[] hitInfo;
	private Vector3 startupScale;

	private int idleAnimatorHash;
	private int patrollingAnimatorHash;
	private int attackingActionAnimatorHash;
	private int attackingAnimatorHash;

	private float curAttackSpeed;
	private float curAttentionTime;

	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody2D>();
		startupScale = myTransform.localScale;
		// The absolute x scale is kept so that facing can be set as direction times this value,
		// whatever sign the object started with.
		startupScale.x = Mathf.Abs(startupScale.x);

		playerTransform = GameManager.Instance.gravityController.gameObject.transform;

		// The sight prefab reference is replaced by its spawned instance, which is then told to
		// follow the eye and this enemy.
		enemySightObject = Instantiate(enemySightObject, myTransform.position, Quaternion.identity) as GameObject;
		enemySightObject.GetComponent<SightFollow>().followedTransform = eyeTransform;
		enemySightObject.GetComponent<SightFollow>().enemyTransform = myTransform;
		curAttackSpeed = attackSpeed;

		patrollingAnimatorHash = Animator.StringToHash("isPatrolling");
		attackingActionAnimatorHash = Animator.StringToHash("AttackingAction");
		attackingAnimatorHash = Animator.StringToHash("isAttacking");

		// Only a Warned enemy starts with the patrolling animation flag set.
		if (enemyState == EnemyState.Warned) {
			enemyAnimator.SetBool(patrollingAnimatorHash, true);
		}
	}
    
    void OnDisable()
    {
        
    }
	
	// Update is called once per frame
	void Update()
	{
		switch (enemyState) {
		case EnemyState.Idle:
			break;
		case EnemyState.Warned:
			WarnStateUpdate();
			break;
		case EnemyState.AttackingRange:
			AttackRangeStateUpdate();
			break;
		}
	}

	private void Attack()
	{
		// The velocity points from the enemy's body toward the player at bulletSpeed. The x scale
		// mirrors the bullet to match the current facing.
		GameObject newBullet = Instantiate(bullet, shootTransform.position, eyeTransform.rotation) as GameObject;
		newBullet.GetComponent<Rigidbody2D>().velocity = Vector3.Normalize(playerTransform.position - myTransform.position) * bulletSpeed;
		newBullet.transform.localScale = new Vector3(direction, 1, 1);
	}

	private void WarnStateUpdate()
	{
		// A direction of 0 means no facing has been chosen yet. Mathf.Sign returns 1 for zero, so
		// from here on direction is 1 or -1, and turning around just negates it.
		if (direction == 0) {
			direction = GetDirection();
			myTransform.localScale = new Vector3(direction * startupScale.x, myTransform.localScale.y, myTransform.localScale.z);
		}
		if (CheckObstacle()) {
			direction *= -1;
			myTransform.localScale = new Vector3(direction * startupScale.x, myTransform.localScale.y, myTransform.localScale.z);
		}
		// Only the horizontal velocity is driven; the vertical part is kept so gravity still
		// applies.
		myRigidbody.velocity = new Vector2(direction * patrollingSpeed, myRigidbody.velocity.y);
	}

	private void AttackRangeStateUpdate()
	{
		// Within 5 units the enemy turns to face the player. Farther away it keeps its last
		// facing.
		if (GetDistance() < 5f) {
			direction = GetDirection();
			myTransform.localScale = new Vector3(direction * startupScale.x, myTransform.localScale.y, myTransform.localScale.z);
		}
		Vector3 dir = playerTransform.position - eyeTransform.position;
		// The eye is rotated to the angle of the vector toward the player. When the enemy faces
		// left, 180 degrees is subtracted: a player straight to the left gives 180, which becomes
		// 0.
		eyeTransform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg));
		if (direction < 0) {
			eyeTransform.rotation = Quaternion.Euler(new Vector3(0, 0, eyeTransform.rotation.eulerAngles.z - 180));
		}
	}

	private bool CheckObstacle()
	{
		Debug.DrawRay(myTransform.position + new Vector3(0, -0.8f, 0), Vector3.right * direction);
		Debug.DrawRay(myTransform.position + new Vector3(0, 0.65f, 0), Vector3.right * direction);
		Debug.DrawRay(myTransform.position, Vector3.right * direction);
		Debug.DrawRay(myTransform.position + new Vector3(0.8f * direction, -0.8f, 0), Vector3.down);
		// Three 1-unit rays are cast ahead: at the body centre, 0.65 above it and 0.8 below it. A
		// hit on any of them counts as an obstacle. The DrawRay calls above only show these rays
		// in the editor.
		hitInfo = Physics2D.RaycastAll(myTransform.position, Vector3.right * direction, 1f, rayCastingLayers);
		if (hitInfo.Length > 0) {
			Debug.Log(hitInfo[0].collider.gameObject.name);
			return true;
		}
		hitInfo = Physics2D.RaycastAll(myTransform.position + new Vector3(0, 0.65f, 0), Vector3.right * direction, 1f, rayCastingLayers);
		if (hitInfo.Length > 0) {
			Debug.Log(hitInfo[0].collider.gameObject.name);
			return true;
		}
		hitInfo = Physics2D.RaycastAll(myTransform.position + new Vector3(0, -0.8f, 0), Vector3.right * direction, 1f, rayCastingLayers);
		if (hitInfo.Length > 0) {
			Debug.Log(hitInfo[0].collider.gameObject.name);
			return true;
		}
		// Last, a 1-unit ray goes straight down from a point 0.8 ahead at foot height. Ground
		// there means the way is clear. No ground means a ledge, which is also treated as an
		// obstacle so the enemy turns.
		if (Physics2D.Raycast(myTransform.position + new Vector3(0.8f * direction, -0.8f, 0), Vector3.down, 1f, rayCastingLayers).collider != null) {
			return false;
		}
		return true;
	}

	private float GetDirection()
	{
		return Mathf.Sign(playerTransform.position.x - myTransform.position.x);
	}

	private float GetDistance()
	{
		return Vector2.Distance(playerTransform.position, myTransform.position);
	}

	public void Die()
	{
		// Dead has no Update case, so the enemy stops acting. The collider is switched off and the
		// death animation is triggered.
		enemyState = EnemyState.Dead;
		GetComponent<Collider2D>().enabled = false;
		enemyAnimator.SetTrigger("isDead");
	}
}
