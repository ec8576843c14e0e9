/*
 * Spinning bar of hazard balls with one gap in it. OnEnable picks a ball count and a gap slot from
 * the distance reached. It lays out cached children named 1 to 18 and disables the unused ones. It
 * then sets the spin direction and speed, and a start angle 50 to 130 degrees from the previous
 * bar's angle, which is kept in the static lastRot. GameUpdate turns the bar and each ball.
 */
using System.Collections.Generic;
using UnityEngine;


public class BrickRotate : Entity

{
    public override void OnEnable()
    {
        // The children are looked up once per pooled object and reused on every later enable.
        if (bawls == null)
        {
            bawls = new List<GameObject>();
            for (int i = 1; i < 19; i++)
            {
                bawls.Add(transform.Find(i.ToString()).gameObject);
            }
        }
        base.OnEnable();
        sound = false;
        rotSpeed = originalRotSpeed;

        bool first = UnityEngine.Random.Range(0f, 1f) < 0.5f;
        // Past 10000 metros the ball count range rises from 3–5 to 4–6. The integer Range excludes
        // its maximum, hence random + 1.
        int random = LevelSystem.instance.metros > 10000 ? 6 : 5;
        int min = LevelSystem.instance.metros > 10000 ? 4 : 3;

        bool centerHole = LevelSystem.instance.metros > 10000 && UnityEngine.Random.value < 0.25f;
        balls = UnityEngine.Random.Range(min, random + 1);

        int hole = UnityEngine.Random.Range(0, balls);
        // Off-centre bars past 10000 keep the gap in slots 2 to balls − 2, and bars near x = 0
        // keep it in slots 0 to 2. For balls = 6, a hole of 5 on an off-centre bar becomes 4.
        if (LevelSystem.instance.metros > 10000)
        {
            if (Mathf.Abs(transform.position.x) > 0.2f)
                hole = Mathf.Clamp(hole, 2, balls - 2);
        }
        if (Mathf.Abs(transform.position.x) < 0.2f)
        {
            hole = Mathf.Clamp(hole, 0, 2);
        }

        // Cross layout: eight balls around an empty middle.
        if (centerHole)
        {
            balls = 4;
            hole = 2;
        }

        float dist = 0.74f;
        float distC = 0.15f;
        float offset = distC * hole * (first ? -1 : 1);
        int n = 0;
        int m = 0;
        // The loop covers balls + 1 slots and skips the hole slot, so balls children are placed,
        // spaced 0.74 × aspect / 0.625 apart from the gap. For balls = 4 and hole = 2 at aspect
        // 0.625, the offsets are −1.48, −0.74, 0.74 and 1.48.
        for (n = 0; n < balls + 1; n++)
        {
            float pos = 0f;
            if (n != hole)
            {
                m++;
                pos = (float)(n - hole) * dist * Camera.main.aspect / 0.625f;
                if (centerHole)
                {
                    Transform trans = bawls[m - 1].transform;
                    trans.gameObject.SetActive(true);
                    Vector3 offs = Vector3.right * pos;
                    // In the cross layout, slots after the hole go along y instead of x. Each ball
                    // also gets a copy at the opposite offset, balls entries further on in the
                    // list.
                    if (n > hole)
                    {
                        offs = Vector3.up * pos;
                    }
                    trans.position = transform.position + offs;
                    trans.localScale = Vector3.one * Camera.main.aspect / 0.625f;
                    trans.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));

                    Transform newtrans = bawls[m + balls - 1].transform;
                    newtrans.gameObject.SetActive(true);
                    newtrans.position = transform.position - offs;
                    newtrans.localScale = Vector3.one * Camera.main.aspect / 0.625f;
                    newtrans.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
                }
                else
                {
                    Transform trans = bawls[m - 1].transform;
                    trans.gameObject.SetActive(true);
                    trans.position = transform.position + Vector3.right * pos;
                    trans.localScale = Vector3.one * Camera.main.aspect / 0.625f;
                    trans.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
                }
            }
        }
        // m now counts the children in use, including the copies in the cross case, and every
        // child after those is disabled.
        if (centerHole)
        {
            m += balls;
        }
        m++;
        for (; m <= 18; m++)
        {
            bawls[m-1].SetActive(false);
        }

        if (first)
        {
            rotSpeed = rotSpeed * -1;
        }

        // For Control.speedProp = 1.4 the multiplier lies between 1.1 and 1.3.
        float mult = UnityEngine.Random.Range(0.9f, 1.1f) + ((Control.speedProp - 1f) / 2);
        rotSpeed = rotSpeed * mult;
        float marginM = 50f;
        // The two ranges lie 50 to 130 degrees below or above lastRot, so consecutive bars start
        // well apart in angle.
        float randomM1 = UnityEngine.Random.Range(lastRot - marginM, lastRot - (180 - marginM));
        float randomM2 = UnityEngine.Random.Range(lastRot + marginM, lastRot + (180 - marginM));
        float newrot = UnityEngine.Random.value < 0.5f ? randomM1 : randomM2;
        transform.rotation = Quaternion.Euler(0f, 0f, newrot);
        lastSpeed = mult * Control.speedProp;
        lastRot = newrot;
    }

    private const float originalRotSpeed = 100f;
    static float lastSpeed = 1f;
    static float lastRot = 0f;
    Audio.Loop audio;
    float rotSpeed = originalRotSpeed;
    bool sound;
    int balls;
    List<GameObject> bawls;

    public override void Hazarded()
    {
        Die();
    }

    public override void CheckCollision()
    {
        if (doCarry)
        {
            return;
        }

        if (Control.instance.GetHitRect().Contains(ClosestPoint()) && !Control.instance.wings)
        {
            Control.instance.HitMegaBrick();
        }
    }

    public void ThunderStruck()
    {
        Die();
    }

    public override void GameUpdate(float _delta)
    {
        float rot = transform.rotation.eulerAngles.z;
        rot = rot + rotSpeed * _delta;
        transform.rotation = Quaternion.Euler(0f, 0f, rot);
        if (transform.position.y < 0 && !sound)
        {
            sound = true;
            Audio.instance.Play(Audio.Clips.Fireball, 1f, transform.position.x / Control.limit);
        }

        for (int i = 0; i < balls+1; i++)
        {
            Transform bawl = bawls[i].transform;
            // Each ball's x scale is set to the sign of the spin, so its own 300 degrees per
            // second turn is mirrored along with the bar.
            if (bawl.localScale.x != (rotSpeed < 0f ? -1f : 1f))
                bawl.localScale = new Vector3(rotSpeed < 0f ? -1f : 1f, 1f, 1f);
            bawl.localRotation = Quaternion.Euler(0f, 0f, bawl.localRotation.eulerAngles.z - 300f * _delta * bawl.localScale.x);
        }
    }

    public void Die()
    {
        MorceauxFX.Make(transform.position);
        PoolMaster.Despawn(gameObject);
    }
}
