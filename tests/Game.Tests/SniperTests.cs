/*
 * Two sniper scenarios are stepped frame by frame with Host.Frame. In the first, a runner heads
 * left to its stop x and is replaced by a Sniper clone. After its start delay, that sniper fires
 * from its pointer at the point (-4, 0), then fires again by its shooting delay. In the second, a
 * sniper paired with a nest hides and rolls out on the nest's passive and active timers and fires
 * only while it is out.
 */
using UnityEngine;
using Xunit;

public class SniperTests
{
    [Fact]
    public void ARunnerBecomesASniperAtItsStopWhichSeenAimsAndShootsAtThePlayerByItsDelay()
    {
        Enemies.Level(1, -4f);
        GameObject bullet = Host.Prefab("Bullet");
        GameObject sniper = Enemies.Prefab<AI_Sniper>("Sniper", 3, s =>
        {
            s.anim = s.gameObject.AddComponent<Animator>();
            s.goBullet = bullet;
            s.shootingDelayMaxNormal = 0.5f; s.shootingDelayEasy = 2f; s.startShootingDelayNormal = 0.5f;
            s.pointer_165_195 = Enemies.Part(s, "Pointer", -0.5f, 0.5f);
            Transform seen = Enemies.Part(s, "Visibility");
            seen.gameObject.AddComponent<SpriteRenderer>();
            SniperVisibility visibility = seen.gameObject.AddComponent<SniperVisibility>();
            visibility.sniper = "AI_Sniper"; visibility.masterGO = s.transform;
        });
        AI_RunnerToSniper runner = Enemies.Enemy<AI_RunnerToSniper>(new Vector3(8f, 0f, 0f), 3, r =>
        {
            r.gameObject.AddComponent<Rigidbody2D>();
            r.gameObject.AddComponent<BoxCollider2D>();
            r.speed = 500f; r.localScaleModX = 1f; r.dirX = -1f; r.xPosToStop = 4f; r.newEnemy = sniper;
        });
        Host.Frame(10);
        // dirX -1 moves the runner left from x 8 and turns it to face left, so its scale x reads
        // -1.
        Assert.True(runner.transform.position.x < 7f && runner.transform.localScale.x == -1f);
        Host.Frame(12);
        // Unity's == reports a destroyed object as null, so this checks that the runner removed
        // itself on reaching xPosToStop 4.
        Assert.True(runner == null);
        AI_Sniper shooter = Assert.Single(Host.Find("Sniper(Clone)")).GetComponent<AI_Sniper>();
        // The single Sniper clone takes the runner's place; the range lets it stand a little past
        // x 4 on the way left.
        Assert.InRange(shooter.transform.position.x, 3.7f, 4f);
        // No bullet yet, because the start shooting delay has not run out.
        Assert.Empty(Host.Find("Bullet(Clone)"));

        Host.Frame(13);
        Transform shot = Assert.Single(Host.Find("Bullet(Clone)")).transform;
        Vector3 pointer = shooter.transform.Find("Pointer").position;
        Assert.Equal(pointer, shot.position);
        // Atan2 gives an angle in (-180, 180] while eulerAngles.z reads in [0, 360), hence the
        // +360. With the sniper at x 4, the pointer sits near (3.5, 0.5), so aim is about -176.2
        // and z about 183.8, inside the 180 to 195 range checked next for the Animator's Angle.
        float aim = Mathf.Atan2(-pointer.y, -4f - pointer.x) * Mathf.Rad2Deg;
        Assert.Equal(aim + 360f, shot.eulerAngles.z, 2);
        Assert.InRange(shooter.anim.GetFloat("Angle"), 180f, 195f);
        Assert.True(shooter.anim.GetBool("Shooting"));
        // The shot and the turn are ended directly here; the sniper must keep facing left, toward
        // the target.
        shooter.EndShoot();
        shooter.EndRotateTowardsPlayer();
        Assert.Equal(-1f, shooter.transform.localScale.x);
        Host.Frame(26);
        // A second bullet comes once the normal shooting delay has passed.
        Assert.Equal(2, Host.Find("Bullet(Clone)").Length);
    }

    [Fact]
    public void ASniperInItsNestHidesAndRollsOutByItsTimersAndShootsOnlyWhileOut()
    {
        Enemies.Level(1, -4f);
        GameObject bullet = Host.Prefab("Bullet");
        AI_basic basic = null;
        // Adds a named child part under the owner and gives it a SpriteRenderer.
        SpriteRenderer Sprite(Component owner, string name) { return Enemies.Part(owner, name).gameObject.AddComponent<SpriteRenderer>(); }
        AI_Sniper_In_Hideout sniper = Enemies.Enemy<AI_Sniper_In_Hideout>(new Vector3(4f, 2f, 0f), 3, s =>
        {
            basic = s.ai_basic = s.gameObject.AddComponent<AI_basic>();
            basic.getAggroWhenVisible = true;
            s.gameObject.AddComponent<Animator>();
            s.goBullet = bullet;
            s.pointer_165_195 = Enemies.Part(s, "Pointer", -0.5f);
            s.scaler = Enemies.Part(s, "Scaler");
            s.spRenderer = Sprite(s, "Nest"); s.bodySpRenderer = Sprite(s, "Body"); s.hidingSniperSpRenderer = Sprite(s, "Hiding");
            s.hidingAnim = s.hidingSniperSpRenderer.gameObject.AddComponent<Animator>();
            s.hidingSniperSpRenderer.gameObject.AddComponent<Sniper_In_Hideout_Hiding_Anim>().mainScript = s;
            s.startShootingDelay = 0.5f;
        });
        // The nest shares the sniper's AI_basic and holds the timers: 1 s passive, 1 s active and
        // a shot each 0.4 s on Normal.
        var nest = Scene.Make<AI_Sniper_Nest>("Nest", n =>
        {
            n.gameObject.AddComponent<SpriteRenderer>().sortingOrder = 7;
            n.sniper = sniper; n.ai_basic = basic;
            n.shootingDelayMaxNormal = 0.4f; n.startShootingDelayNormal = 0.5f; n.activeTimeMax = 1f; n.passiveTimeMax = 1f;
        });
        Host.Frame(2);
        // While hidden, the scaler that shows the shooting sniper is switched off.
        Assert.False(sniper.scaler.gameObject.activeSelf);
        Assert.True(basic.aggred && sniper.hidingAnim.GetBool("Hiding"));
        // The hiding sprite is drawn one below the nest's sortingOrder of 7, so 7 - 1 = 6.
        Assert.Equal(6, sniper.hidingSniperSpRenderer.sortingOrder);
        Host.Frame(60);
        Assert.Empty(Host.Find("Bullet(Clone)"));
        // Once the passive time is over, the nest turns active and sets the RollingOut flag, still
        // without firing.
        Assert.True(nest.active && sniper.hidingAnim.GetBool("RollingOut"));

        // The rolling-out clip ends (its event); out, the sniper shoots each 0.4 s until, 2 s after rolling out (1 s + 1 on Normal), it hides again.
        sniper.hidingSniperSpRenderer.GetComponent<Sniper_In_Hideout_Hiding_Anim>().RollOut();
        Host.Frame(11);
        Assert.True(sniper.scaler.gameObject.activeSelf);
        // One bullet comes soon after rolling out.
        Assert.Single(Host.Find("Bullet(Clone)"));
        Host.Frame(95);
        // The sniper is hidden again: the nest is passive and the scaler is off.
        Assert.False(nest.active || sniper.scaler.gameObject.activeSelf);
        int shots = Host.Find("Bullet(Clone)").Length;
        Assert.Equal(3, shots);
        Host.Frame(40);
        // While hidden, no further bullets appear.
        Assert.Equal(shots, Host.Find("Bullet(Clone)").Length);
    }
}
