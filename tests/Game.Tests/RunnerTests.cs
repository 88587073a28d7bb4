/*
 * Tests enemy spawners in an Enemies.Level scene. A door spawns runner prefabs after its opening
 * ends, then each runner changes tag, layer and sorting order once it leaves the door, runs left,
 * jumps at a Jumper and is destroyed later. A roof spawner sends packs of crawlers with pauses in
 * between and is destroyed once the camera sees it; a hole spawns only while seen and is destroyed
 * when out of sight.
 */
using UnityEngine;
using Xunit;

public class RunnerTests
{
    // The runner as a level's prefab: AI_Runner with its AI_basic, Animator, capsule and a kinematic body, 1 unit above the floor.
    static GameObject Runner()
    {
        return Enemies.Prefab<AI_Runner>("Runner", 1, r =>
        {
            r.aiBasic = r.gameObject.AddComponent<AI_basic>();
            r.gameObject.AddComponent<Animator>();
            r.gameObject.AddComponent<CapsuleCollider2D>().isTrigger = true;
            // The kinematic body and trigger capsule let the runner move by its own code rather
            // than by physics.
            r.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            r.speedEasy = 5f; r.speedNormal = 8f; r.localScaleModX = 1f; r.speedY = 1f;
            // The runner finds the floor by layerFloor and walls on layer 9.
            r.floorDetectionHeight = 1f; r.layerFloor = 1 << Enemies.GroundLayer; r.layerObstacle = 1 << 9; r.wallDetectionWidth = 0.1f;
        });
    }

    [Fact]
    public void RunnersLeaveTheirDoorByTheDifficultysPackDelayRunAtThePlayerAndJumpAtAJumper()
    {
        Enemies.Level(0, -4f);
        Spawner_Runner door = Scene.Make<Spawner_Runner>("Door", d =>
        {
            d.transform.position = new Vector3(6f, 0.5f, 0f);
            d.gameObject.AddComponent<SpriteRenderer>();
            d.anim = d.gameObject.AddComponent<Animator>();
            d.audioSource = d.gameObject.AddComponent<AudioSource>();
            d.audioSource.clip = AudioClip.Create("Door", 44100, 1, 44100, false);
            d.enemyPrefab = Runner();
            d.hasTroopsToSpawn = true; d.numberOfActiveEnemies = 5; d.numberOfEnemiesToSpawn = 2; d.numberOfEnemiesInPackMax = 2;
            // Runners appear at the door, become damageable at 1 unit below it and change layer at
            // 1.5 below; their exit lerp ends at the change-layer point.
            d.spawnPos = d.transform; d.damageablePos = Enemies.Part(d, "Damageable", -1f); d.changeLayerPos = Enemies.Part(d, "ChangeLayer", -1.5f);
            d.lerpExitPos = d.changeLayerPos; d.enemyStartSpawnLayer = -5; d.enemyEndSpawnLayer = 10;
            d.spawnDelayMax = 0.3f; d.packDelayEasy = 0.5f; d.packDelayMaxNormal = 3f; d.dirX = -1f; d.triggerPos = -7f;
            d.listOfSpawnedEnemies = new System.Collections.Generic.List<GameObject>();
        });
        Scene.Make<Jumper>("Jumper", j =>
        {
            j.transform.position = new Vector3(1f, 0.5f, 0f);
            j.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            j.jumpPowerX = 5f; j.jumpPowerY = -0.3f; j.dirX = -1f; j.forceJump = true;
        });
        // Two frames in, the door is opening with its sound playing.
        Host.Frame(2);
        Assert.True(door.anim.GetBool("Open") && door.audioSource.isPlaying);
        Host.Frame(50);
        // Fifty frames later nothing has spawned, because spawning waits for EndOpenDoor.
        Assert.Empty(door.listOfSpawnedEnemies);

        door.EndOpenDoor();
        Host.Frame(25);
        // No runner is out 25 frames after the door opens, one is out 20 frames later, and the
        // second follows 20 frames after that; with numberOfEnemiesToSpawn 2 the door then has no
        // troops left.
        Assert.Empty(door.listOfSpawnedEnemies);
        Host.Frame(20);
        AI_Runner runner = Assert.Single(door.listOfSpawnedEnemies).GetComponent<AI_Runner>();
        // While still leaving the door, the runner is untagged and on layer 0.
        Assert.Equal(("Untagged", 0), (runner.tag, runner.gameObject.layer));
        Host.Frame(20);
        Assert.Equal(2, door.listOfSpawnedEnemies.Count);
        Assert.False(door.hasTroopsToSpawn);

        // Past the change-layer point it is tagged Enemy on layer 16, with sorting order
        // enemyEndSpawnLayer, 10.
        Assert.Equal(("Enemy", 16, 10), (runner.tag, runner.gameObject.layer, runner.GetComponent<SpriteRenderer>().sortingOrder));
        Assert.Equal((-1f, 0.5f), (runner.transform.localScale.x, runner.transform.position.y));
        float highest = 0f;
        while (runner.transform.position.x > -2f)
        {
            Host.Frame();
            highest = Mathf.Max(highest, runner.transform.position.y);
        }
        // The Jumper at x 1 throws the runner above y 1.5, and it lands back on the floor at y
        // 0.5.
        Assert.True(highest > 1.5f);
        Assert.Equal(0.5f, runner.transform.position.y, 3);

        Host.Frame(100);
        // A hundred frames later the runner has been destroyed.
        Assert.True(runner == null);
    }

    [Fact]
    public void SpawnersSpawnByTheirDifficultysDelaysAndStopOrGoWhereTheirScriptsSaySo()
    {
        Enemies.Level(0);
        GameObject crawler = Enemies.Prefab<RoofCrawler>("Crawler", 1, c => { c.speed = 2f; c.localScaleModX = 1f; });
        InvisibleSpawner roof = Scene.Make<InvisibleSpawner>("RoofSpawner", s =>
        {
            s.transform.position = new Vector3(12f, 4f, 0f);
            s.gameObject.AddComponent<SpriteRenderer>();
            s.go = crawler; s.dirX = -1f; s.packSize = 2; s.pauseTimeMax = 1f;
            s.spawnDelayMinEasy = s.spawnDelayMaxEasy = 0.2f; s.spawnDelayMinNormal = s.spawnDelayMaxNormal = 0.05f;
        });
        GameObject humster = Enemies.Prefab<AI_Humster>("Humster", 1, h => { h.gameObject.AddComponent<CapsuleCollider2D>(); h.gameObject.AddComponent<Animator>(); });
        SimpleSpawner hole = Scene.Make<SimpleSpawner>("Hole", s =>
        {
            s.transform.position = new Vector3(24f, 0f, 0f);
            s.gameObject.AddComponent<SpriteRenderer>();
            s.listOfEnemies = new[] { humster }; s.spawnPos = s.transform;
            s.spawnDelayMaxEasy = 0.5f; s.spawnDelayMaxNormal = 0.1f;
        });
        Host.Frame(25);
        // After 25 frames one pack of two crawlers is out; pauseTimeMax 1 holds the count at two
        // for 45 more frames, and the next pack starts within 20 after that.
        Assert.Equal(2, Host.Find("Crawler(Clone)").Length);
        Host.Frame(45);
        Assert.Equal(2, Host.Find("Crawler(Clone)").Length);
        Host.Frame(20);
        Transform first = Host.Find("Crawler(Clone)")[0].transform;
        Assert.Equal(3, Host.Find("Crawler(Clone)").Length);
        // The first crawler faces left and has moved left of x 10 from its start at x 12.
        Assert.True(first.localScale.x == -1f && first.position.x < 10f);

        // Seen, the roof spawner is gone; the hole waits until seen, then spawns each 0.5 s; out of sight again, it is gone.
        Camera.main.transform.position = new Vector3(6f, 0f, -10f);
        Host.Frame();
        Assert.True(roof == null);
        int crawlers = Host.Find("Crawler(Clone)").Length;
        Host.Frame(100);
        Assert.Equal(crawlers, Host.Find("Crawler(Clone)").Length);
        Assert.Empty(Host.Find("Humster(Clone)"));
        Camera.main.transform.position = new Vector3(18f, 0f, -10f);
        // The hole at x 24 spawns nothing until the camera moves to x 18; then one humster appears
        // within 27 frames.
        Host.Frame(1 + 26);
        Assert.Single(Host.Find("Humster(Clone)"));
        // Once the camera returns to x 0, the hole is out of sight and destroyed.
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        Host.Frame();
        Assert.True(hole == null);
    }
}
