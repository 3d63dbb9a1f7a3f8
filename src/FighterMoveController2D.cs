/*
 * Moves a fighter inside rectangular bounds read from a MapInfo on the object tagged "MAP". move
 * and moveATK clamp the requested displacement so the BODY collider stays between left/right and
 * ground/sky, translate in world space, then derive velocity. moveATK also shortens the move so
 * the body stops at anything on EnemyMask. Update rebuilds the collision flags each frame from the
 * distance to the bounds and shows the shadow only while grounded.
 */
using UnityEngine;

public class FighterMoveController2D : MonoBehaviour
{

    [System.NonSerialized]
    [HideInInspector]
    public Vector2 velocity;
    public Vector2 colliderSize;

    private MapInfo _mapCtr;
    private BoxCollider2D _colider;
    private Transform _trans;
    private Transform _shadow;


    public LayerMask EnemyMask = 0;
    private const float _skinWidth = 2.0f;
    /// <summary>
    /// Draws a random vector in the unit square, normalizes it and scales it to length 20. If both
    /// random components are zero, Normalize leaves a zero vector.
    /// </summary>
    public Vector2 CalDashPosition(Vector2 opPos)
    {
        Vector2 Dash = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
        Dash.Normalize();
        Dash *= 20.0f;
        return Dash;
    }

    [System.NonSerialized]
    [HideInInspector]
    public CharacterCollisionState2D collisionState = new CharacterCollisionState2D();
    public bool becameGroundedThisFrame { get { return collisionState.becameGroundedThisFrame; } }
    public bool hitWall { get { return collisionState.left || collisionState.right; } }

    /// <summary>
    /// Casts a ray along the move for its length plus half the body width, then trims the move so
    /// the body's front stops at the hit point. Example: move 10, half width 3, hit at 8 gives
    /// range 5, ratio 0.5 and a move of 5. A hit within half the width cancels the move.
    /// </summary>
    void _reCheckGroundMovementATK(ref Vector2 deltaMovement)
    {
        Vector2 pos = _trans.position;
        // Only called with a non-zero move, so the ratio below never divides by zero.
        float hDmb = Mathf.Sqrt(deltaMovement.SqrMagnitude());
        float size = _colider.size.x * 0.5f;

        float clipRange = hDmb + size;

        var hit = Physics2D.Raycast(pos, deltaMovement, clipRange, EnemyMask);
        if (hit)
        {
            float distance = Vector2.Distance(pos, hit.point);
            if (distance > size)
            {
                float rangeMove = distance - size;
                float deltaRatio = rangeMove / hDmb;
                deltaMovement.x *= deltaRatio;
                deltaMovement.y *= deltaRatio;
            }
            else
            {
                deltaMovement = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Clamps so the leading body edge ends exactly on the bound. Example: x 90, half width 5,
    /// right 100, move 8: the edge is at 95 and would reach 103, so the move becomes 5. An edge
    /// already past the bound yields a negative move that pushes it back.
    /// </summary>
    void _reCheckHorizontalMove(ref Vector2 _deltaMovement)
    {
        Vector2 shallColide = _colider.size * 0.5f;
        bool goRight = _deltaMovement.x > 0;

        if (goRight)
        {
            float delta = _trans.position.x + shallColide.x;
            float colideOver = delta + _deltaMovement.x;

            if (colideOver > _mapCtr.right)
                _deltaMovement.x = _mapCtr.right - delta;
        }
        else
        {
            float delta = _trans.position.x - shallColide.x;
            float colideOver = delta + _deltaMovement.x;

            if (colideOver < _mapCtr.left)
                _deltaMovement.x = _mapCtr.left - delta;
        }
    }

    /// <summary>
    /// Throws unless a "MAP"-tagged object with MapInfo and a "BODY" child with BoxCollider2D
    /// exist. SHADOW may be absent, since Update checks it for null.
    /// </summary>
    private void Awake()
    {
        _trans = transform;
        _mapCtr = GameObject.FindGameObjectWithTag("MAP").GetComponent<MapInfo>();
        _colider = _trans.Find("BODY").GetComponent<BoxCollider2D>();
        _shadow = _colider.transform.Find("SHADOW");
    }

    private void Update()
    {
        // Copied before reset, which clears below. becameGroundedThisFrame is then set only on a
        // false-to-true change.
        collisionState.wasGroundedLastFrame = collisionState.below;
        collisionState.reset();
        CheckMapCollider();
       
        if (!collisionState.wasGroundedLastFrame && collisionState.below)
            collisionState.becameGroundedThisFrame = true;

        if (_shadow != null)
        {
            _shadow.gameObject.SetActive(isGrounded);
            // Aligns the shadow's x axis with world right each frame, whatever the body's
            // rotation.
            _shadow.right = Vector3.right;
        }
    }

    /// <summary>
    /// The horizontal clamp runs before the vertical one. Velocity is updated only when deltaTime
    /// is positive, so paused frames keep the last value and never divide by zero.
    /// </summary>
    public void move(Vector2 deltaMovement)
    {
        if (deltaMovement.x != 0)
            _reCheckHorizontalMove(ref deltaMovement);

        if (deltaMovement.y != 0)
            _reCheckVerticalMove(ref deltaMovement);

        _trans.Translate(deltaMovement, Space.World);

        if (Time.deltaTime > 0)
            velocity = deltaMovement / Time.deltaTime;
    }

    public void moveATK(Vector2 deltaMovement)
    {
        if (deltaMovement.x != 0)
            _reCheckHorizontalMove(ref deltaMovement);

        if (deltaMovement.y != 0)
            _reCheckVerticalMove(ref deltaMovement);

        if (deltaMovement.x != 0 || deltaMovement.y != 0)
            _reCheckGroundMovementATK(ref deltaMovement);

        _trans.Translate(deltaMovement, Space.World);

        if (Time.deltaTime > 0)
            velocity = deltaMovement / Time.deltaTime;
    }

    /// <summary>
    /// Uses the serialized colliderSize, not the BODY collider size that the move clamps read. A
    /// flag is set when the gap to a bound is under _skinWidth (2), including when past it; for
    /// example, a bottom edge at ground plus 1.5 sets below.
    /// </summary>
    public void CheckMapCollider()
    {
        Vector2 shallColide = colliderSize * 0.5f;

        if ((_trans.position.y - shallColide.y - _mapCtr.ground) < _skinWidth)
            collisionState.below = true;
        if ((_mapCtr.sky - (_trans.position.y + shallColide.y)) < _skinWidth)
            collisionState.above = true;
        if ((_trans.position.x - shallColide.x - _mapCtr.left) < _skinWidth)
            collisionState.left = true;
        if ((_mapCtr.right - (_trans.position.x + shallColide.x)) < _skinWidth)
            collisionState.right = true;
    }
    public bool hitSky { get { return collisionState.above; } }
    /// <summary>
    /// Mirrors the horizontal clamp for the sky and ground bounds.
    /// </summary>
    void _reCheckVerticalMove(ref Vector2 _deltaMovement)
    {
        Vector2 shallColide = _colider.size * 0.5f;
        bool gotoSky = _deltaMovement.y > 0;

        if (gotoSky)
        {
            float delta = _trans.position.y + shallColide.y;
            float colideOver = delta + _deltaMovement.y;

            if (colideOver > _mapCtr.sky)
                _deltaMovement.y = _mapCtr.sky - delta;
        }
        else
        {
            float delta = _trans.position.y - shallColide.y;
            float colideOver = delta + _deltaMovement.y;

            if (colideOver < _mapCtr.ground)
                _deltaMovement.y = _mapCtr.ground - delta;
        }
    }

    public bool isGrounded
    {
        get
        {
            return collisionState.below;
        }
    }

    public bool wasGroundedLastFrame
    {
        get
        {
            return collisionState.wasGroundedLastFrame;
        }
    }


    public class CharacterCollisionState2D
    {
        public bool right;
        public bool left;
        public bool above;
        public bool below;
        public bool becameGroundedThisFrame;
        public bool wasGroundedLastFrame;

        public bool hasCollision()
        {
            return below || right || left || above;
        }

        /// <summary>
        /// Leaves wasGroundedLastFrame alone, because Update assigns it separately before calling
        /// this.
        /// </summary>
        public void reset()
        {
            right = left = above = below = becameGroundedThisFrame = false;
        }
    }
}
