/*
 * Base for objects that scroll down toward the player. On its first enable, each entity adds one
 * EntityAct to the shared static activeEntities list, which must already exist; later enables and
 * disables only flip that entry's active flag. AllUpdate walks the list once per frame and calls
 * LeUpdate on active entries. LeUpdate either moves the entity through MoveUpdate and despawns it
 * below final, or pulls it toward a carry target. Subclasses hook in through GameUpdate, OnLost,
 * CheckCollision and GetSize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Entity : MonoBehaviour
{
    /// <summary>
    /// Registration slot for one entity; it is reused across pool respawns instead of being added
    /// again.
    /// </summary>
    public class EntityAct
    {
        public bool active;

        public Entity entity;
    }

    public static List<EntityAct> activeEntities;

    public bool dashMagnetic;

    public Action<Entity> onLost;

    public bool direction;

    public bool magnetic = true;

    public bool doLateral;

    public bool xTargeted;

    public float xTarget;

    /// <summary>
    /// Y below which the entity counts as lost; -7.7 by default, -10 for objects tagged Scenario,
    /// or whatever ExtendFinal sets.
    /// </summary>
    private float final = -7.7f;

    public float col_x = 0.4f;

    public float col_y = 0.4f;

    public Vector3 original;

    private Vector3 prefabScale;

    private bool gotScale;

    private EntityAct entityAct;

    private float lastTime;

    private Vector3 carryTarget;

    public bool doCarry;

    public bool alreadyMagnetized;

    public virtual void OnEnable()
    {
        if (entityAct == null)
        {
            EntityAct act = new EntityAct();
            act.active = false;
            act.entity = this;
            this.entityAct = act;
            activeEntities.Add(this.entityAct);
        }
        entityAct.active = true;
        // Scale is captured on the first enable so a pooled object respawns at its prefab size.
        if (!gotScale)
        {
            prefabScale = base.transform.localScale;
            gotScale = true;
        }
        base.transform.localScale = prefabScale;
        // The spawn position anchors the xTargeted path in MoveUpdate.
        original = base.transform.position;
        alreadyMagnetized = false;
        lastTime = Time.realtimeSinceStartup;
        if (base.gameObject.tag == "Scenario")
        {
            final = -10f;
        }
    }

    public virtual void OnDisable()
    {
        entityAct.active = false;
        alreadyMagnetized = false;
        // Ending a carry midway restores the colliders that Carry turned off.
        if (doCarry)
        {
            doCarry = false;
            Collider2D[] colliders = GetComponents<Collider2D>();
            foreach (Collider2D col in colliders)
            {
                col.enabled = true;
            }
        }
    }

    public void ExtendFinal(float _final)
    {
        final = _final;
    }

    public static void AllUpdate()
    {
        float deltaTime = Time.deltaTime;
        // One shared downward step for this frame; e.g. speed 2 with both multipliers at 1 and
        // delta 0.02 gives (0, -0.04, 0).
        Vector3 baseMove = Vector3.up * -1f * Control.speed * deltaTime * Control.speedMult * Control.globalMult;
        for (int i = 0; i < activeEntities.Count; i++)
        {
            if (activeEntities[i].active)
            {
                activeEntities[i].entity.LeUpdate(Time.deltaTime, baseMove);
            }
        }
    }

    public void LeUpdate(float _deltaTime, Vector3 _baseMove)
    {
        if (!doCarry)
        {
            Vector3 position = MoveUpdate(_deltaTime, _baseMove);
            base.transform.position = position;
            // onLost and OnLost run before the despawn, and GameUpdate still runs for this frame.
            if (base.transform.position.y <= final)
            {
                if (onLost != null)
                {
                    onLost(this);
                }
                OnLost();
                PoolMaster.Despawn(base.gameObject);
            }
            GameUpdate(_deltaTime);
        }
        else
        {
            Carry(carryTarget);
        }
    }

    public virtual void OnLost()
    {
    }

    /// <summary>
    /// Eases the entity toward _position at rate 3*deltaTime with its colliders off; LeUpdate calls
    /// it each frame while doCarry is set. Within 0.5 units it lands at z 0.02, restores the
    /// colliders and reruns OnEnable, which resets original, scale and the magnetism latch.
    /// </summary>
    public void Carry(Vector3 _position)
    {
        doCarry = true;
        carryTarget = _position;
        Collider2D[] colliders = GetComponents<Collider2D>();
        foreach (Collider2D col in colliders)
        {
            col.enabled = false;
        }
        Vector3 newPosition = Vector3.Lerp(base.transform.position, carryTarget, Time.deltaTime * 3f);
        if (Vector3.Distance(carryTarget, base.transform.position) < 0.5f)
        {
            newPosition.z = 0.02f;
            doCarry = false;
            Collider2D[] arrivedColliders = GetComponents<Collider2D>();
            foreach (Collider2D col in arrivedColliders)
            {
                col.enabled = true;
            }
            OnEnable();
        }
        base.transform.position = newPosition;
    }

    public virtual void GameUpdate(float _delta)
    {
    }

    /// <summary>
    /// The entity is pulled when it is magnetic and the global magnet or a dash is active, or when
    /// it is dashMagnetic during a dash, and only once the new position is below y 2.
    /// alreadyMagnetized latches, so the pull continues on later frames; entities that are
    /// dash-only drop the latch as soon as the dash ends.
    /// </summary>
    public bool IsMagnetized(Vector3 _newPos)
    {
        bool attracted = (magnetic && (Control.magnetic || Control.instance.iDash > 0f)) || (dashMagnetic && Control.instance.iDash > 0f);
        bool low = _newPos.y < 2f;
        bool pull = attracted && low;
        if (dashMagnetic && !magnetic && Control.instance.iDash <= 0f)
        {
            alreadyMagnetized = false;
            pull = false;
        }
        return alreadyMagnetized = alreadyMagnetized || pull;
    }

    public virtual Vector3 MoveUpdate(float _delta, Vector3 _deltaBase)
    {
        if (Control.dead)
        {
            return base.transform.position;
        }
        Vector3 result = base.transform.position + _deltaBase;
        if (xTargeted)
        {
            float y = Control.instance.player.transform.position.y;
            // progress is the share of the vertical distance from spawn to the player already
            // covered; e.g. spawn y 6, player y -4 and current y 1 give 0.5, so x sits halfway
            // between original.x and xTarget.
            float progress = (original.y - result.y) / Mathf.Abs(original.y - y);
            float newX = original.x + progress * (xTarget - original.x);
            result.x = newX;
        }
        if (IsMagnetized(result))
        {
            // Positions beyond edge on either side wrap to the opposite side by 2*edge before
            // steering.
            float edge = 0.25f + Control.limit;
            float x = Control.instance.player.transform.position.x;
            if (base.transform.position.x > edge)
            {
                base.transform.position -= Vector3.right * edge * 2f;
            }
            if (base.transform.position.x < -1f * edge)
            {
                base.transform.position += Vector3.right * edge * 2f;
            }
            // While the entity is above the player the denominator is negative, so x moves toward
            // the player by the horizontal gap divided by the estimated time to reach them.
            result.x = base.transform.position.x + (base.transform.position.x - x) / ((Control.instance.player.transform.position.y - base.transform.position.y) / (Control.speed * Control.speedMult)) * _delta;
            // y falls at between 15 and 30 units per second depending on the positions, and is
            // clamped so it never goes below the player's y.
            result.y = Mathf.Clamp(base.transform.position.y - (2f - Mathf.Clamp01((base.transform.position.y - (Control.instance.player.transform.position.y - base.transform.position.y)) / 7f)) * 15f * _delta, Control.instance.player.transform.position.y, float.MaxValue);
            // Reaching the player's height snaps x onto the player.
            if (result.y <= Control.instance.player.transform.position.y)
            {
                result.x = Control.instance.player.transform.position.x;
            }
        }
        else if (doLateral)
        {
            // Lateral entities slide at FireBall.speed, moving right when direction is false, and
            // spin their first child at 500 degrees per second in the matching sense.
            result += _delta * FireBall.speed * Vector3.right * ((!direction) ? 1f : (-1f));
            base.transform.GetChild(0).rotation = Quaternion.Euler(base.transform.GetChild(0).rotation.eulerAngles + new Vector3(0f, 0f, _delta * -500f * ((!direction) ? 1f : (-1f))));
        }
        return result;
    }

    public virtual Vector2 GetSize()
    {
        return new Vector2(col_x, col_y);
    }

    public virtual Vector3 ClosestPoint()
    {
        return ClosestPoint(Control.instance.player.transform.position);
    }

    /// <summary>
    /// Clamps the offset to _destiny into a box around the entity with half-extents from GetSize;
    /// e.g. size (0.4, 0.4) and a target 1 unit to the right give a point 0.4 right of center.
    /// </summary>
    public virtual Vector3 ClosestPoint(Vector3 _destiny)
    {
        Vector2 size = GetSize();
        Vector3 offset = base.transform.position;
        offset = _destiny - base.transform.position;
        offset.x = Mathf.Clamp(offset.x, -1f * size.x, size.x);
        offset.y = Mathf.Clamp(offset.y, -1f * size.y, size.y);
        return offset += base.transform.position;
    }

    public void LateUpdate()
    {
        // Collision is only checked once the entity is less than 2 units above the player, or
        // below the player.
        if (base.transform.position.y < Control.instance.player.transform.position.y + 2f)
        {
            CheckCollision();
        }
    }

    public virtual void CheckCollision()
    {
    }

    public virtual void Hazarded()
    {
    }
}
