/*
 * Breakable wall piece. When the player's hit rect holds the brick's closest point, a super dash,
 * wings or a jump breaks it cleanly; any other contact reports a hit to Control and may show the
 * broken sprite. A brick linked to a BrickHive breaks its whole group at once for a larger bonus.
 * Once per enable, as it passes below y = 4, it may turn into a cloud instead.
 */
using System;
using UnityEngine;

public class Brick : Entity
{
    public BrickHive hive;
    public Sprite normal;
    public Sprite broken;
    /// <summary>
    /// Set by a bad hit; it blocks all later collision checks until the next enable.
    /// </summary>
    bool broke;
    bool checkedPetCloud;

    public override void OnEnable()
    {
        base.OnEnable();
        GetComponent<SpriteRenderer>().sprite = normal;
        checkedPetCloud = false;
        broke = false;
    }

    private void DoBroken()
    {
        broke = true;
        GetComponent<SpriteRenderer>().sprite = broken;
        Audio.instance.Play(Audio.Clips.BreakWall, 1f, transform.position.x / Control.limit);
    }

    /// <summary>
    /// hive.Hit kills every active brick in the group, this one included, so no Die call follows
    /// here. The group bonus is 150, against 50 for a lone brick.
    /// </summary>
    private void HiveGoodBreak()
    {
        hive.Hit(this);
        if (Tutorial.running)
        {
            StoreGeneral.instance.tutorial.Step3Enemy();
        }
        // Mission kills are not counted after death or during a level dash.
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillBrick, 1);
        }
        Control.instance.GenericBonus(150);
    }

    private void GoodBreak()
    {
        if (Tutorial.running && StoreGeneral.instance.tutorial.step == 1)
        {
            StoreGeneral.instance.tutorial.Step3Enemy();
        }
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillBrick, 1);
        }
        Control.instance.GenericBonus(50);
        Die();
    }

    private void BadBreak()
    {
        // Danger is read before HitBrick, so the broken sprite and the broke flag are set only
        // when the player was not already in danger at impact.
        bool wasDanger = Control.instance.danger;
        Control.instance.HitBrick();
        if (!wasDanger)
        {
            DoBroken();
        }
    }

    public override void OnLost()
    {
        // Losing a linked brick dissolves its hive, so the remaining bricks then break one by one.
        if (hive != null)
        {
            hive.VJump(this);
        }
    }

    public override void Hazarded()
    {
        Die();
    }

    public override void CheckCollision()
    {
        if (doCarry || broke)
        {
            return;
        }

        if (Control.instance.GetHitRect().Contains(ClosestPoint()))
        {
            if (Control.instance.onSuperDash || Control.instance.wings || Control.instance.onJump)
            {
                if (hive != null)
                {
                    HiveGoodBreak();
                }
                else
                {
                    GoodBreak();
                }
            }
            else
            {
                BadBreak();
            }
        }
    }

    public override void GameUpdate(float _delta)
    {
        if (!checkedPetCloud)
        {
            CheckPetCloud();
        }
    }

    void CheckPetCloud()
    {
        if (!checkedPetCloud)
        {
            if (transform.position.y < 4)
            {
                float random = UnityEngine.Random.value;
                if (random < PetStats.GetCloudWallProb(-2))
                {
                    TurnCloud(string.Empty);
                }
                // The brick is marked checked even when the roll fails, so it gets at most one
                // cloud roll per enable.
                checkedPetCloud = true;
            }
        }
    }

    public void TurnCloud(string _param)
    {
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(transform.position);
        PoolMaster.Spawn("Entities", "puf", gameObject.transform.position);
        PoolMaster.Despawn(gameObject);
    }

    /// <summary>
    /// A hive member earns 20 and dies alone, leaving the rest of its group in place.
    /// </summary>
    public void ThunderStruck()
    {
        if (hive == null)
        {
            Control.instance.GenericBonus(50, transform.position);
            Die();
        }
        else
        {
            Control.instance.GenericBonus(20, transform.position);
            Die();
        }
    }

    /// <summary>
    /// BrickHive passes false so that a group break plays one sound instead of one per brick.
    /// </summary>
    public void Die(bool _doSound = true)
    {
        if (_doSound)
        {
            Audio.instance.Play(Audio.Clips.BreakWall, 1f, transform.position.x / Control.limit);
        }
        MorceauxFX.Make(transform.position);
        PoolMaster.Despawn(gameObject);
    }
}
