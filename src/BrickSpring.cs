/*
 * Breakable brick that drifts sideways at a random speed and bounces between −Control.limit and
 * Control.limit. Contact with the player's hit rect during a super dash, wings or a jump breaks it
 * for 100 points. Any other contact reports a hit and may leave it broken. It also gets one chance
 * to become a cloud once it is below y = 4.
 */
using UnityEngine;

public class BrickSpring : Entity
{
    public Sprite normal;
    public Sprite broken;
    bool checkedPetCloud;
    public bool broke;
    const float horizontalSpeed = 1.5f;
    float m_horizontalSpeed = horizontalSpeed;

    public override void OnEnable()
    {
        broke = false;
        // The speed is 0.75 to 1.5 units per second before globalMult is applied.
        m_horizontalSpeed = UnityEngine.Random.Range(0.5f, 1.0f) * horizontalSpeed;
        base.OnEnable();
        direction = UnityEngine.Random.Range(0f, 1f) < 0.5f;
        GetComponent<SpriteRenderer>().sprite = normal;
        checkedPetCloud = false;
    }

    public override Vector3 MoveUpdate(float _delta, Vector3 _base)
    {
        Vector3 aux = base.MoveUpdate(_delta, _base);
        aux += Vector3.right * m_horizontalSpeed * _delta * (direction ? 1f : -1f) * Control.globalMult;
        // The direction flips after the step that reaches a limit, so the returned position can
        // sit slightly past the limit for that frame.
        if (aux.x <= Control.limit * -1 || aux.x >= Control.limit)
        {
            direction = !direction;
        }
        return aux;
    }

    private void DoBroken()
    {
        broke = true;
        GetComponent<SpriteRenderer>().sprite = broken;
        Audio.instance.Play(Audio.Clips.BreakWall, 1f, transform.position.x / Control.limit);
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
        Control.instance.GenericBonus(100);
        Die();
    }

    private void BadBreak()
    {
        // Danger is read before HitBrick, so the brick shows as broken only if the player was not
        // already in danger.
        bool wasDanger = Control.instance.danger;
        Control.instance.HitBrick();
        if (!wasDanger)
        {
            DoBroken();
        }
    }

    public override void Hazarded()
    {
        Die();
    }

    public override void CheckCollision()
    {
        // A broken brick stays inert until it is enabled again.
        if (doCarry || broke)
        {
            return;
        }

        if (Control.instance.GetHitRect().Contains(ClosestPoint()))
        {
            if (Control.instance.onSuperDash || Control.instance.wings || Control.instance.onJump)
            {
                GoodBreak();
            }
            else
            {
                BadBreak();
            }
        }
    }

    public void ThunderStruck()
    {
        Die();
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
                // The brick is marked checked even after a failed roll, so the cloud roll happens
                // at most once per enable.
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

    public void Die()
    {
        MorceauxFX.Make(transform.position);
        PoolMaster.Despawn(gameObject);
        Audio.instance.Play(Audio.Clips.BreakWall, 1f, transform.position.x / Control.limit);
    }
}
