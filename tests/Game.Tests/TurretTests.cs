/*
 * Covers turrets and guns. In the first test, boxes break near the camera into an unarmed spawn
 * that becomes an armed turret, and the turret is followed through standing, hitting the player
 * and, after its shooting clip's event called by hand, walking and firing again. In the second
 * test, a wall cannon, a round turret, an underground turret and a tower gun hold fire under
 * Manager pause. After unpausing, the test checks their bullets' angles, the cannon's animator
 * flags, the round turret's aim and shade, and the underground turret's warning.
 */
using UnityEngine;
using Xunit;

public class TurretTests
{
    [Fact]
    public void BoxesNearTheCameraBreakIntoATurretThatArmsStandsFiresAtThePlayerAndWalks()
    {
        Health player = Enemies.Level(1);
        GameObject bullet = Enemies.Thing<EnemyBulletThick>("Bullet", b =>
        {
            b.normalSpeed = 20f; b.maxLifeTime = 5f; b.damage = 10; b.layerMask = 1 << Enemies.PlayerLayer;
            b.sizeOfRaycastingShape = new Vector2(0.2f, 0.2f); b.selfGuidedAtSpawn = true;
        }, typeof(SpriteRenderer));
        GameObject armed = Enemies.Prefab<AI_Turret>("Turret", 5, t =>
        {
            t.gameObject.AddComponent<Animator>();
            t.spRenderer = t.GetComponent<SpriteRenderer>(); t.bulletPrefab = bullet; t.shootingPos = Enemies.Part(t, "Muzzle", -0.5f);
            t.stillTimeMax = 0.3f; t.shootingTimeMaxNormal = 0.2f; t.shootingTimeMaxEasy = 1f; t.walkTimeMax = 0.5f; t.speed = 2f;
        });
        GameObject unarmed = Enemies.Thing<TurretSpawn>("Unarmed", t => t.turretArmed = armed);
        PseudoBoxes boxes = Scene.Make<PseudoBoxes>("Boxes", b =>
        {
            b.transform.position = new Vector3(10f, 0f, 0f);
            b.gameObject.AddComponent<SpriteRenderer>();
            b.lenghtToCam = 6f; b.startDelay = 0.5f; b.explosions = Host.Prefab("BoxBlast"); b.turretUnarmed = unarmed;
        });
        // The boxes sit at x 10 with lenghtToCam 6: a camera at 3 is 7 away, so the boxes stay
        // whole.
        Host.Frame(5);
        Camera.main.transform.position = new Vector3(3f, 0f, -10f);
        Host.Frame(5);
        Assert.True(boxes != null && boxes.enabled);
        // At 4.5 the distance is 5.5, under 6, so the boxes break into a blast and an unarmed
        // spawn.
        Camera.main.transform.position = new Vector3(4.5f, 0f, -10f);
        Host.Frame();
        Assert.True(boxes == null);
        Assert.Single(Host.Find("BoxBlast(Clone)"));
        Assert.Single(Host.Find("Unarmed(Clone)"));
        Assert.Empty(Host.Find("Turret(Clone)"));

        // The unarmed spawn gives way to the armed turret at the boxes' x of 10.
        Host.Frame(26);
        Assert.Empty(Host.Find("Unarmed(Clone)"));
        AI_Turret turret = Assert.Single(Host.Find("Turret(Clone)")).GetComponent<AI_Turret>();
        Assert.Equal(new Vector3(10f, 0f, 0f), turret.transform.position);
        Host.Frame(30);
        Transform shot = Assert.Single(Host.Find("Bullet(Clone)")).transform;
        // The shot flies left toward the player, at 180 degrees.
        Assert.Equal(180f, shot.eulerAngles.z);
        Host.Frame(30);
        // Bullet damage 10 takes the player from 100 to 90, and the bullet is gone.
        Assert.Equal(90, player.health);
        Assert.Empty(Host.Find("Bullet(Clone)"));

        // The shooting clip's event: it walks left for 0.5 s, stands 0.3 s and fires again.
        turret.ReadyForWalk();
        Host.Frame(25);
        // Walking for 0.5 s at speed 2 moves the turret 1 unit left, from 10 to 9.
        Assert.Equal(9f, turret.transform.position.x, 1);
        Host.Frame(60);
        // The next shot takes the player to 80.
        Assert.Equal(80, player.health);
    }

    [Fact]
    public void GunsHoldFireWhilePausedATowerGunWaitsItsStartDelayARoundTurretAimsAndShadesAndAnUndergroundOneWarnsFirst()
    {
        Enemies.Level(1);
        GameObject bullet = Enemies.Thing<EnemyBulletSelfAngled>("Bullet", b => b.maxLifeTime = 10f);
        WallCannon cannon = Enemies.Enemy<WallCannon>(new Vector3(6f, 0f, 0f), 5, c =>
        {
            c.anim1 = c.gameObject.AddComponent<Animator>();
            c.bulletPrefab = bullet; c.shootingPos1 = Enemies.Part(c, "Gun1", 0f, 1f); c.anim2 = c.shootingPos1.gameObject.AddComponent<Animator>(); c.shootingPos2 = Enemies.Part(c, "Gun2", 0f, -1f);
            c.shootingTimeMax1Normal = 0.5f; c.shootingTimeMax2Normal = 0.8f; c.bulletSpeedNormal = 3f;
        });
        AI_Turret_Round round = Enemies.Enemy<AI_Turret_Round>(new Vector3(4f, 3f, 0f), 5, t =>
        {
            t.gun = Enemies.Part(t, "Gun"); t.shootingPos = Enemies.Part(t, "Muzzle"); t.bulletPrefab = bullet;
            t.shootingDelayMaxNormal = 0.45f; t.shootingDelayMaxEasy = 2f;
            PseudoShadow shadow = t.gameObject.AddComponent<PseudoShadow>();
            shadow.spriteTop = Enemies.Part(t, "Top").gameObject.AddComponent<SpriteRenderer>();
        });
        Animator warning = null;
        AI_Turret_Underground under = Enemies.Enemy<AI_Turret_Underground>(new Vector3(-3f, -1f, 0f), 5, t =>
        {
            t.gameObject.AddComponent<Animator>();
            t.bulletPrefab = bullet; t.shootPos = t.transform; t.timeMaxNormal = 1f; t.timeMaxEasy = 3f;
            ForestUndergrounfTelegraph telegraph = Enemies.Part(t, "Telegraph").gameObject.AddComponent<ForestUndergrounfTelegraph>();
            telegraph.ai = t; telegraph.warningTime = 0.3f; warning = telegraph.anmi = telegraph.gameObject.AddComponent<Animator>();
        });
        ForestTowerGun tower = Enemies.Enemy<ForestTowerGun>(new Vector3(-6f, 2f, 0f), 5, t =>
        {
            t.gameObject.AddComponent<Animator>();
            t.bulletPrefab = bullet; t.shootPos1 = t.transform; t.shootDelayNormal = 1f; t.startDelay = 0.1f; t.shootAngle = -30f;
        });
        Host.Frame(2);
        // While the game is paused, no gun fires over 100 frames.
        Manager.SetPauseOn();
        Host.Frame(100);
        Assert.Empty(Host.Find("Bullet(Clone)"));
        Manager.SetPauseOff();

        Host.Frame(24);
        Assert.Equal(2, Host.Find("Bullet(Clone)").Length);
        // anim2 sits on Gun1, and only anim2 shows Shoot so far.
        Assert.True(cannon.anim2.GetBool("Shoot") && !cannon.anim1.GetBool("Shoot"));
        // From the round turret at (4, 3) toward the origin: Atan2(-3, -4) ≈ -143.13 degrees,
        // which the gun's z reads as 216.87.
        float angle = Mathf.Atan2(-3f, -4f) * Mathf.Rad2Deg;
        Assert.Equal(angle, round.angleToTarget, 3);
        Assert.Equal(angle + 360f, round.gun.eulerAngles.z, 3);
        // The top sprite's alpha follows the aim: InverseLerp(270, 135, 216.87) ≈ 0.39.
        Assert.Equal(Mathf.InverseLerp(270f, 135f, angle + 360f), round.GetComponent<PseudoShadow>().spriteTop.material.color.a, 3);

        Assert.False(warning.GetBool("On"));
        Host.Frame(12);
        // The warning comes on before the underground turret fires, since the bullet count is
        // unchanged.
        Assert.True(warning.GetBool("On"));
        Assert.Equal(2, Host.Find("Bullet(Clone)").Length);
        Host.Frame(15);
        // The turret's timer has just restarted as it came up and fired.
        Assert.InRange(under.GetCurrentTime(), 0f, 0.1f);
        Assert.True(under.GetComponent<Animator>().GetBool("Up"));
        GameObject up = Assert.Single(Host.Find("Bullet(Clone)"), b => b.transform.position == under.transform.position);
        // From (-3, -1) toward the origin: Atan2(1, 3) ≈ 18.43 degrees.
        Assert.Equal(Mathf.Atan2(1f, 3f) * Mathf.Rad2Deg, up.transform.eulerAngles.z, 3);
        GameObject fired = Assert.Single(Host.Find("Bullet(Clone)"), b => b.transform.position == tower.transform.position);
        // A shootAngle of -30 reads back as 330 in eulerAngles.
        Assert.Equal(330f, fired.transform.eulerAngles.z, 3);
    }
}
