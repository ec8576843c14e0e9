/*
 * Defines two enemy behaviours built on Entity that share one per-frame pipeline. MoveUpdate
 * adjusts the position Entity computes, GameUpdate animates the sprite and hat and rolls for pet
 * effects, and CheckCollision resolves contact with the player. Enemy drifts sideways at a
 * randomised speed and bounces off the edges of a band of half-width 3.1, while Enemy_Follower
 * eases its horizontal velocity toward the player's x. Once an enemy is below y 4, each pet check
 * rolls once per activation, and the first success replaces the enemy with a spawned entity and
 * despawns it. Every removal path ends in PoolMaster.Despawn, and OnEnable clears the
 * per-activation flags so a respawned instance rolls again.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Side-to-side enemy whose speed, facing and pet-roll flags are set up again in OnEnable and then
/// driven each frame by MoveUpdate and GameUpdate.
/// </summary>
public class Enemy : Entity
{
	/// <summary>
	/// Base sideways speed per unit of _delta, before the difficulty spread in OnEnable is applied;
	/// horizontalSpeed is reset to it on each activation.
	/// </summary>
	private const float originalSpeed = 3f;

    /// <summary>
    /// Half-width of the horizontal band: once the absolute x passes 3.1, MoveUpdate flips the
    /// direction and reflects the overshoot.
    /// </summary>
    private const float limit = 3.1f;

    /// <summary>
    /// Animation sprites; GameUpdate only ever shows indices 0 to 2, so at least three are needed.
    /// </summary>
    public Sprite[] frames;

    public GameObject hat;

    /// <summary>
    /// Hat offset for each animation frame, indexed by the same frame number as frames, so it also
    /// needs indices 0 to 2.
    /// </summary>
    public Vector3[] hatPositions;

    /// <summary>
    /// Prefab whose name is passed to PoolMaster.SpawnReference when Die drops a soul.
    /// </summary>
    public GameObject soul;

    /// <summary>
    /// Cast to int and sent with each KillEnemy mission event.
    /// </summary>
    public EnemyType type;

    /// <summary>
    /// Set by the first pet check that succeeds; it stops the remaining checks from running after
    /// the enemy has been replaced.
    /// </summary>
    private bool transformed;

    /// <summary>
    /// Frame index last written to the SpriteRenderer, so the sprite is only reassigned when the
    /// frame changes.
    /// </summary>
    private int lastFrame;

    /// <summary>
    /// Time into the current 0.5 animation cycle, advanced by _delta scaled by Control.globalMult.
    /// </summary>
    private float animTime;

    private float horizontalSpeed = 3f;

    /// <summary>
    /// Each checkedPet flag records that its roll has happened for this activation, so each effect
    /// gets one chance per spawn rather than one per frame.
    /// </summary>
    private bool checkedPetKill;

    private bool checkedPetRandom;

    private bool checkedPetSweet;

    private bool checkedPetHeart;

    private bool checkedPetCookie;

    private bool checkedPetStar;

    private bool checkedPetHSweet; 
     
    /// <summary>
    /// Length of one animation cycle; its four quarter-steps map to frames 0, 1, 2, 1.
    /// </summary>
    private const float animTimeMax = 0.5f;

    /// <summary>
    /// Values are sent as ints in KillEnemy events, so their order sets those numbers.
    /// </summary>
    public enum EnemyType
    {
		Demon,
		Elemental,
		Succubus,
		Gargoyle
    }

    /// <summary>
    /// Prepares a fresh activation: matches the hat to Control.NavidadEfectiva, toggling it only
    /// when its active state differs, picks a random facing, rolls the speed, and clears the
    /// animation and pet-check state.
    /// </summary>
    public override void OnEnable()
    {
        if(Control.NavidadEfectiva() != this.hat.gameObject.activeSelf) {
            hat.SetActive(Control.NavidadEfectiva());
        }
        base.OnEnable();
        this.alreadyMagnetized = false;
        this.horizontalSpeed = originalSpeed;
        // Coin flip for facing; true moves right and gives a positive x scale.
        this.direction = UnityEngine.Random.Range(0f, 1f) < 0.5f;
        base.transform.localScale = new Vector3((this.direction) ? 1f : -1f, base.transform.localScale.y, base.transform.localScale.z);
        // The spread grows with Spowner.difficulty and caps at 0.8: difficulty 250 gives 0.5, and
        // anything from 400 upward gives 0.8.
        float spread = Mathf.Clamp(Spowner.difficulty / 500f, 0f, 0.8f);
        // Scales the speed up or down by a random fraction of the spread; with spread 0.5 the
        // speed lands between 1.5 and 4.5, and with 0.8 between 0.6 and 5.4.
        this.horizontalSpeed *= 1f + UnityEngine.Random.Range(0f, spread) * ((UnityEngine.Random.Range(0f, 1f) > 0.5f) ? -1f : 1f);
        // Below 1000 on LevelSystem.instance.metros, and during the tutorial below, the enemy does
        // not move sideways at all; these overrides run after the roll, so they win over it.
        if (LevelSystem.instance.metros < 1000)
        {
            this.horizontalSpeed = 0f;
        }
        this.animTime = 0f;
        this.lastFrame = 0;
        // Keeps the sprite in step with lastFrame being 0; GameUpdate only writes the sprite when
        // the frame changes, so without this the previous sprite would stay until the first
        // change.
        base.GetComponent<SpriteRenderer>().sprite = this.frames[0];
        if (Tutorial.running)
        {
            this.horizontalSpeed = 0f;
        }
        this.checkedPetSweet = false;
        this.checkedPetStar = false;
        this.checkedPetKill = false;
        this.checkedPetRandom = false;
        this.checkedPetHeart = false;
        this.checkedPetHSweet = false;
        this.checkedPetCookie = false;
        this.transformed = false;
    }

    /// <summary>
    /// Override of Entity's OnLost hook; outside the tutorial it does nothing, during it it
    /// notifies the tutorial through Step1EnemyVoid.
    /// </summary>
    public override void OnLost()
    {
        if (Tutorial.running)
        {
            StoreGeneral.instance.tutorial.Step1EnemyVoid();
        }
    }

    /// <summary>
    /// Pet kill path: removes the enemy through Die with a soul drop.
    /// </summary>
    public void ThunderStruck()
    {
        this.Die(true);
    }
    
    /// <summary>
    /// Plays the death effect, optionally spawns the soul and calls Pick on it at once, reports the
    /// kill, plays EnemyHit with the enemy's x relative to Control.limit as the third argument,
    /// despawns, and advances the tutorial. drop is false only from Hazarded, so hazard kills give
    /// no soul.
    /// </summary>
    public void Die(bool drop = true)
    {
        MuerteEnemyFX.instance.Make(base.transform.position);
        if (drop)
        {
            GameObject droppedSoul = PoolMaster.SpawnReference("Entities", this.soul.name, base.transform.position, Quaternion.identity);
            droppedSoul.GetComponent<Soul>().Pick();
        }
        // Kills are not counted toward missions once the player is dead or during a level dash.
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.EnemyHit, 1f, base.transform.position.x / Control.limit);
        PoolMaster.Despawn(base.gameObject);
        if (Tutorial.running)
        {
            StoreGeneral.instance.tutorial.Step3Enemy();
        }
    }

    /// <summary>
    /// Adds the sideways drift to the position from Entity.MoveUpdate; speed is scaled by _delta
    /// and Control.globalMult, and its sign follows direction.
    /// </summary>
    public override Vector3 MoveUpdate(float _delta, Vector3 _base)
    {
        Vector3 position = base.MoveUpdate(_delta, _base);
        position += Vector3.right * this.horizontalSpeed * _delta * ((this.direction) ? 1f : -1f) * Control.globalMult;
        // Crossing either edge flips facing and direction together, so the next frame moves back
        // inward.
        if (Mathf.Abs(position.x) > limit)
        {
            this.direction = !this.direction;
            base.transform.localScale = new Vector3((this.direction) ? 1f : -1f, base.transform.localScale.y, base.transform.localScale.z);
            // Reflects the overshoot back inside the band: if x reaches 3.3 then overshoot is -0.2, and
            // adding 2*overshoot in the new direction gives about 2.9.
            float overshoot = limit - Mathf.Abs(base.transform.position.x);
            position += Vector3.right * 2f * overshoot * ((this.direction) ? 1f : -1f);
        }
        return position;
    }

    /// <summary>
    /// Per-frame logic: dash kill, sprite and hat animation, then the pet rolls in a fixed order.
    /// </summary>
    public override void GameUpdate(float _delta)
    {
        // During a level dash an enemy within 0.5 units of the player, a squared distance under
        // 0.25, dies with a soul drop.
        if (Control.instance.levelDash && Vector3.SqrMagnitude(base.transform.position - Control.instance.player.transform.position) < 0.25f)
        {
            this.Die(true);
        }
        this.animTime += _delta * Control.globalMult;
        // The reset happens only once the time goes past 0.5, so exactly 0.5 can reach the next
        // line and give index 4, which the modulo folds to 0.
        if (this.animTime > animTimeMax)
        {
            this.animTime = 0f;
        }
        // Four steps per cycle: animTime 0.1 gives 0.8, frame 0; 0.2 gives 1.6, frame 1; 0.3 gives
        // 2.4, frame 2; 0.4 gives 3.2, frame 3, which is shown as 1, so the cycle plays 0, 1, 2,
        // 1.
        int frame = Mathf.FloorToInt(this.animTime * 4f / animTimeMax);
        frame %= 4;
        if (frame == 3)
        {
            frame = 1;
        }
        if (frame != this.lastFrame)
        {
            this.lastFrame = frame;
            base.GetComponent<SpriteRenderer>().sprite = this.frames[frame];
        }
        // The hat follows the frame on every update, even when the sprite is unchanged.
        this.hat.transform.localPosition = this.hatPositions[frame];
        // No pet effects roll during a level dash. The order is Random, Sweet, Cookie, Heart,
        // Star, Kill, then HSweet, and a success stops the rest because each later call is guarded
        // by transformed. A check whose enemy is still at y 4 or above returns false without
        // rolling and tries again next frame.
        if (!Control.instance.levelDash)
        {
            if (!this.transformed)
            {
                this.transformed = this.CheckPetRandom();
            }
            if (!this.transformed)
            {
                this.transformed = this.CheckPetSweet();
            }
            if (!this.transformed)
            {
                this.transformed = this.CheckPetCookie();
            }
            if (!this.transformed)
            {
                this.transformed = this.CheckPetHeart();
            }
            if (!this.transformed)
            {
                this.transformed = this.CheckPetStar();
            }
            if (!this.transformed)
            {
                this.transformed = this.CheckPetKill();
            }
            if (!this.transformed)
            {
                this.transformed = this.CheckPetHSweet();
            }
        }
    }
    
    /// <summary>
    /// Rolls once, on the first frame the enemy is below y 4. The flag is set before the roll, so a
    /// miss is final for this activation. A hit calls Thunder.instance.DoPet on this object and
    /// then kills it with a soul drop.
    /// </summary>
    private bool CheckPetKill()
    {
        if(this.checkedPetKill == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetKill = true;

                if (UnityEngine.Random.value < PetStats.GetKillEnemyProb(-2))
                {
                    Thunder.instance.DoPet(base.gameObject);
                    this.ThunderStruck();
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Same single roll once below y 4, against PetStats.GetRandomEnemyProb(-2); a hit replaces the
    /// enemy through Polymorph.
    /// </summary>
    private bool CheckPetRandom()
    {
        if(this.checkedPetRandom == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetRandom = true;

                if (UnityEngine.Random.value < PetStats.GetRandomEnemyProb(-2))
                {
                    this.Polymorph();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces the enemy with whatever entity name Box.GetContentPolymorph returns. Like the other
    /// Turn methods, it counts a kill and plays PinataHit rather than EnemyHit, drops no soul and
    /// does not touch the tutorial.
    /// </summary>
    private void Polymorph(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", Box.GetContentPolymorph(), base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    /// <summary>
    /// Same single roll, using PetStats.GetSweetEnemyProb(-2).
    /// </summary>
    private bool CheckPetSweet()
    {
        if(this.checkedPetSweet == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetSweet = true;

                if (UnityEngine.Random.value < PetStats.GetSweetEnemyProb(-2))
                {
                    this.TurnSweet();
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Swaps the enemy for the "pastelin" entity after the usual kill report, sound and death
    /// effect.
    /// </summary>
    private void TurnSweet(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "pastelin", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    /// <summary>
    /// Same single roll, using PetStats.GetHeartProb(-2).
    /// </summary>
    private bool CheckPetHeart()
    {
        if (this.checkedPetHeart == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetHeart = true;

                if (UnityEngine.Random.value < PetStats.GetHeartProb(-2))
                {
                    this.TurnHeart();
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Swaps the enemy for the "corazoncito" entity.
    /// </summary>
    private void TurnHeart(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "corazoncito", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }
    
    /// <summary>
    /// Same single roll, using PetStats.GetCookieProb(-2).
    /// </summary>
    private bool CheckPetCookie()
    {
        if (this.checkedPetCookie == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetCookie = true;

                if (UnityEngine.Random.value < PetStats.GetCookieProb(-2))
                {
                    this.TurnCookie();
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Also spawns "efectoFirework" at the enemy position before the death effect, then swaps the
    /// enemy for "pastelin_cookies".
    /// </summary>
    private void TurnCookie(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        PoolMaster.Spawn("Entities", "efectoFirework", base.transform.position, Quaternion.identity);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "pastelin_cookies", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    
    /// <summary>
    /// Same single roll, using PetStats.GetStarEnemyProb(-2).
    /// </summary>
    private bool CheckPetStar()
    {
        if(this.checkedPetStar == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetStar = true;
                float rvalue = UnityEngine.Random.value;
                if (rvalue < PetStats.GetStarEnemyProb( -2))
                {
                    this.TurnStar();
                    return true;
                }
            }
        }
        return false;
    }
    
    private void TurnStar()
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        string what = "bubbleSoulPurple";
        // One uniform roll picks the replacement: below 0.35 bubbleSoulPurple (35%), 0.35 to 0.65
        // bubbleSoulRed (30%), 0.65 to 0.95 bubbleSoul100 (30%), and 0.95 or more feather (5%). A
        // roll of 0.7, for example, gives bubbleSoul100.
        float rvalue = UnityEngine.Random.value;
        if (rvalue < 0.35f)
        {
            what = "bubbleSoulPurple";
        }
        else if (rvalue >= 0.35f && rvalue < 0.65f)
        {
            what = "bubbleSoulRed";
        }
        else if (rvalue >= 0.65f && rvalue < 0.95f)
        {
            what = "bubbleSoul100";
        }
        else
        {
            what = "feather";
        }
        PoolMaster.Spawn("Entities", what, base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    /// <summary>
    /// Same single roll, using PetStats.GetHalloweenSweetEnemyProb(-2); it is the last check in
    /// GameUpdate's order.
    /// </summary>
    private bool CheckPetHSweet()
    {
        if (this.checkedPetHSweet == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetHSweet = true;

                if (UnityEngine.Random.value < PetStats.GetHalloweenSweetEnemyProb(-2))
                {
                    this.TurnHSweet();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Swaps the enemy for the "pastelinHalloween" entity.
    /// </summary>
    private void TurnHSweet(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "pastelinHalloween", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }
    
    /// <summary>
    /// While super dash or wings are active, the enemy reports a fixed 0.85 by 0.74 size; otherwise
    /// Entity's size is used. These are the same states in which CheckCollision kills the enemy
    /// instead of hurting the player.
    /// </summary>
    public override Vector2 GetSize()
    {
        if (Control.instance.onSuperDash || Control.instance.wings)
        {
            return new Vector2(0.85f, 0.74f);
        }
        return base.GetSize();
    }

    /// <summary>
    /// Death without a soul drop.
    /// </summary>
    public override void Hazarded()
    {
        this.Die(false);
    }
    
    /// <summary>
    /// Carried entities skip collision entirely.
    /// </summary>
    public override void CheckCollision()
    {
        if (this.doCarry)
        {
            return;
        }
        // Touching the player's hit rect kills the enemy during super dash or wings. Otherwise it
        // hurts the player only when the enemy is higher than half a unit below the player: with
        // the player at y 2, an enemy at 1.6 hits and one at 1.4 does not.
        if (Control.instance.GetHitRect().Contains(base.ClosestPoint()))
        {
            if (Control.instance.onSuperDash || Control.instance.wings)
            {
                this.Die(true);
            }
            else if (base.transform.position.y > Control.instance.player.transform.position.y - 0.5f)
            {
                Control.instance.HitEnemy();
            }
        }
    }
}

/// <summary>
/// Chasing variant that shares Enemy's animation, pet rolls, death and collision rules but steers
/// toward the player's x instead of bouncing between edges.
/// </summary>
public class Enemy_Follower : Entity
{
    public GameObject soul;

    /// <summary>
    /// Defaults to Succubus, the value reported in KillEnemy events unless changed.
    /// </summary>
    public Enemy.EnemyType type = Enemy.EnemyType.Succubus;

    /// <summary>
    /// Current horizontal velocity; it starts at 0 on each activation and is eased toward the
    /// player in MoveUpdate.
    /// </summary>
    private float force;

    private bool transformed;

    public Sprite[] frames;

    public GameObject hat;

    public Vector3[] hatPositions;

    private int lastFrame;

    private float animTime;

    /// <summary>
    /// Gain applied to the x distance to the player to get the target velocity.
    /// </summary>
    private float horizontalSpeed = 3f;

    /// <summary>
    /// Dead zone: within 0.5 units of the player's x, the velocity eases back to 0.
    /// </summary>
    private float range = 0.5f;

    private bool checkedPetKill;

    private bool checkedPetRandom;

    private bool checkedPetSweet;

    private bool checkedPetCookie;

    private bool checkedPetHeart;

    private bool checkedPetStar;

    private bool checkedPetHSweet;

    private const float animTimeMax = 0.5f;
    
    /// <summary>
    /// Resets the hat, magnetize flag, velocity, facing and pet flags. Facing is taken from
    /// direction without re-rolling it, with the opposite sign to Enemy: false gives a positive x
    /// scale.
    /// </summary>
    public override void OnEnable()
    {
        if(Control.NavidadEfectiva() != this.hat.gameObject.activeSelf) {
            hat.SetActive(Control.NavidadEfectiva());
        }
        base.OnEnable();
        this.alreadyMagnetized = false;
        this.force = 0f;
        base.transform.localScale = new Vector3((!this.direction) ? 1f : -1f, base.transform.localScale.y, base.transform.localScale.z);
        this.checkedPetSweet = false;
        this.checkedPetStar = false;
        this.checkedPetKill = false;
        this.checkedPetCookie = false;
        this.checkedPetHeart = false;
        this.checkedPetRandom = false;
        this.checkedPetHSweet = false;
        this.transformed = false;
    }

    public override void OnLost()
    {
        if (Tutorial.running)
        {
            StoreGeneral.instance.tutorial.Step1EnemyVoid();
        }
    }

    public void ThunderStruck()
    {
        this.Die(true);
    }
    
    public void Die(bool drop = true)
    {
        MuerteEnemyFX.instance.Make(base.transform.position);
        if (drop)
        {
            GameObject droppedSoul = PoolMaster.SpawnReference("Entities", this.soul.name, base.transform.position, Quaternion.identity);
            droppedSoul.GetComponent<Soul>().Pick();
        }
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.EnemyHit, 1f, base.transform.position.x / Control.limit);
        PoolMaster.Despawn(base.gameObject);
        if (Tutorial.running)
        {
            StoreGeneral.instance.tutorial.Step3Enemy();
        }
    }

    /// <summary>
    /// In the tutorial only Entity's movement applies. Otherwise the velocity from the previous
    /// update moves the enemy, and only then is force eased for the next one.
    /// </summary>
    public override Vector3 MoveUpdate(float _delta, Vector3 _base)
    {
        Vector3 position = base.MoveUpdate(_delta, _base);
        if (Tutorial.running)
        {
            return position;
        }
        // Flips the sprite when its facing disagrees with the sign of force; this also sets the y
        // and z scale to 1.
        if (base.transform.localScale.x < 0f && force > 0f || base.transform.localScale.x > 0f && force < 0f)
        {
            base.transform.localScale = new Vector3((this.force <= 0f) ? -1f : 1f, 1f, 1f);
        }
        Vector3 newPosition = position + new Vector3(force, 0f, 0f) * _delta;
        // Outside the dead zone the target is the x distance times 3, eased with t equal to _delta
        // times 2. With a distance of 2, force 0 and _delta 0.05, the target is 6 and force
        // becomes 0.6. Mathf.Lerp clamps t at 1, so a _delta of 0.5 or more jumps straight to the
        // target. When the player is dead, force decays toward 0.
        if (!Control.dead && Mathf.Abs(Control.instance.player.transform.position.x - base.transform.position.x) > this.range)
        {
            this.force = Mathf.Lerp(this.force, (Control.instance.player.transform.position.x - base.transform.position.x) * this.horizontalSpeed, _delta * 2f);
        }
        else
        {
            this.force = Mathf.Lerp(this.force, 0f, _delta * 2f);
        }
        return newPosition;
    }

    /// <summary>
    /// Same dash kill, 0, 1, 2, 1 animation and ordered pet rolls as Enemy.GameUpdate.
    /// </summary>
    public override void GameUpdate(float _delta)
    {
        if (Control.instance.levelDash && Vector3.SqrMagnitude(base.transform.position - Control.instance.player.transform.position) < 0.25f)
        {
            this.Die(true);
        }
        this.animTime += _delta * Control.globalMult;
        if (this.animTime > animTimeMax)
        {
            this.animTime = 0f;
        }
        int frame = Mathf.FloorToInt(this.animTime * 4f / animTimeMax);
        frame %= 4;
        if (frame == 3)
        {
            frame = 1;
        }
        if (frame != this.lastFrame)
        {
            this.lastFrame = frame;
            base.GetComponent<SpriteRenderer>().sprite = this.frames[frame];
        }
        this.hat.transform.localPosition = this.hatPositions[frame];
        if (!Control.instance.levelDash)
        {
            if (!transformed)
            {
                this.transformed = this.CheckPetRandom();
            }
            if (!transformed)
            {
                this.transformed = this.CheckPetSweet();
            }
            if (!transformed)
            {
                this.transformed = this.CheckPetCookie();
            }
            if (!transformed)
            {
                this.transformed = this.CheckPetHeart();
            }
            if (!transformed)
            {
                this.transformed = this.CheckPetStar();
            }
            if (!transformed)
            {
                this.transformed = this.CheckPetKill();
            }
            if (!transformed)
            {
                this.transformed = this.CheckPetHSweet();
            }
        }
    }
    
    /// <summary>
    /// Rolls once below y 4, with the flag set before the roll; a hit calls Thunder.instance.DoPet
    /// and kills with a soul drop.
    /// </summary>
    private bool CheckPetKill()
    {
        if(this.checkedPetKill == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetKill = true;

                if (UnityEngine.Random.value < PetStats.GetKillEnemyProb(-2))
                {
                    Thunder.instance.DoPet(base.gameObject);
                    this.ThunderStruck();
                    return true;
                }
            }
        }
        return false;
    }
    
    private bool CheckPetRandom()
    {
        if(this.checkedPetRandom == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetRandom = true;

                if (UnityEngine.Random.value < PetStats.GetRandomEnemyProb(-2))
                {
                    this.Polymorph();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces the enemy with the entity named by Box.GetContentPolymorph, with no soul drop.
    /// </summary>
    private void Polymorph(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", Box.GetContentPolymorph(), base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    private bool CheckPetSweet()
    {
        if(this.checkedPetSweet == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetSweet = true;

                if (UnityEngine.Random.value < PetStats.GetSweetEnemyProb(-2))
                {
                    this.TurnSweet();
                    return true;
                }
            }
        }
        return false;
    }
    
    private void TurnSweet(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "pastelin", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }
    
    private bool CheckPetCookie()
    {
        if (this.checkedPetCookie == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetCookie = true;

                if (UnityEngine.Random.value < PetStats.GetCookieProb(-2))
                {
                    this.TurnCookie();
                    return true;
                }
            }
        }
        return false;
    }

    private void TurnCookie(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        // The firework effect is spawned before the death effect, then the enemy becomes
        // "pastelin_cookies".
        PoolMaster.Spawn("Entities", "efectoFirework", base.transform.position, Quaternion.identity);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "pastelin_cookies", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }
    
    private bool CheckPetHeart()
    {
        if (this.checkedPetHeart == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetHeart = true;

                if (UnityEngine.Random.value < PetStats.GetHeartProb(-2))
                {
                    this.TurnHeart();
                    return true;
                }
            }
        }
        return false;
    }
    
    private void TurnHeart(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "corazoncito", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    private bool CheckPetStar()
    {
        if(this.checkedPetStar == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetStar = true;
                float rvalue = UnityEngine.Random.value;
                if (rvalue < PetStats.GetStarEnemyProb( -2))
                {
                    this.TurnStar();
                    return true;
                }
            }
        }
        return false;
    }

    private void TurnStar()
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        string what = "bubbleSoulPurple";
        // Same split as Enemy.TurnStar: 35% purple, 30% red, 30% bubbleSoul100 and 5% feather.
        float rvalue = UnityEngine.Random.value;
        if (rvalue < 0.35f)
        {
            what = "bubbleSoulPurple";
        }
        else if (rvalue >= 0.35f && rvalue < 0.65f)
        {
            what = "bubbleSoulRed";
        }
        else if (rvalue >= 0.65f && rvalue < 0.95f)
        {
            what = "bubbleSoul100";
        }
        else
        {
            what = "feather";
        }
        PoolMaster.Spawn("Entities", what, base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }

    private bool CheckPetHSweet()
    {
        if (this.checkedPetHSweet == false)
        {
            if (base.transform.position.y < 4f)
            {
                this.checkedPetHSweet = true;

                if (UnityEngine.Random.value < PetStats.GetHalloweenSweetEnemyProb(-2))
                {
                    this.TurnHSweet();
                    return true;
                }
            }
        }
        return false;
    }

    private void TurnHSweet(string _param = "")
    {
        if (!Control.dead && !Control.instance.levelDash)
        {
            MissionManagement.MEvent(Session.Events.KillEnemy, (int)this.type);
        }
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, base.transform.position.x / Control.limit);
        MuerteEnemyFX.instance.Make(base.transform.position);
        PoolMaster.Spawn("Entities", "pastelinHalloween", base.gameObject.transform.position);
        PoolMaster.Despawn(base.gameObject);
    }
    
    /// <summary>
    /// Uses a slightly smaller fixed size than Enemy, 0.8 by 0.7, during super dash or wings.
    /// </summary>
    public override Vector2 GetSize()
    {
        if (Control.instance.onSuperDash || Control.instance.wings)
        {
            return new Vector2(0.8f, 0.7f);
        }
        return base.GetSize();
    }

    public override void Hazarded()
    {
        this.Die(false);
    }
    
    public override void CheckCollision()
    {
        if (this.doCarry)
        {
            return;
        }
        // Same rule as Enemy: kill during super dash or wings, otherwise hurt the player only if
        // the enemy is above the player's y minus 0.5.
        if (Control.instance.GetHitRect().Contains(base.ClosestPoint()))
        {
            if (Control.instance.onSuperDash || Control.instance.wings)
            {
                this.Die(true);
            }
            else if (base.transform.position.y > Control.instance.player.transform.position.y - 0.5f)
            {
                Control.instance.HitEnemy();
            }
        }
    }
}
