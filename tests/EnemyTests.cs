/*
 * Checks the enemies of a BattleScene against frames played by FrameLoop: the transforming car
 * enemy and its humanoid robot form, the hand that grabs and throws a traffic car, and the robot
 * bike. Battle, RobotEnemy and Shooting build the scene in stages, each adding frames or commands
 * to the one before. Tests then issue scene commands, move the player's robot and run set spans of
 * time, then read back states, animator values, poses and spawned clones, which they find by their
 * clone names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static BattleScene Battle()
    {
        var scene = new BattleScene();
        FrameLoop.Step();
        return scene;
    }

    /// <summary>The car enemy once it has turned robot next to the player.</summary>
    static BattleScene RobotEnemy()
    {
        BattleScene scene = Battle();
        scene.Robot.transform.position = new Vector3(0, 0, 12);
        FrameLoop.Run(1.1f);
        return scene;
    }

    /// <summary>The robot enemy aiming and shooting at the player.</summary>
    static BattleScene Shooting()
    {
        BattleScene scene = RobotEnemy();
        scene.Command(new[] { "aim" });
        FrameLoop.Run(0.2f);
        Assert.True(scene.Humanoid.shoot);
        return scene;
    }

    /// <summary>
    /// Instantiate names a clone after its source with (Clone) added, so counting that name counts
    /// every shot fired so far.
    /// </summary>
    static int Shots(string projectile = "Bullet") => FrameLoop.Objects.Count(o => o.name == projectile + "(Clone)");

    /// <summary>
    /// Gives the length of a's projection onto b's direction, which equals a's length only when a
    /// points along b; that is how aim and facing are checked. For example, a = (3, 4, 0) on b =
    /// (0, 2, 0) gives 8 / 2 = 4, short of a's length of 5.
    /// </summary>
    static float Along(Vector3 a, Vector3 b) => (a.x * b.x + a.y * b.y + a.z * b.z) / b.magnitude;

    [Fact]
    public void Hand_swaps_a_grabbed_traffic_car_for_its_wreck_and_throws_it_along_the_robot()
    {
        BattleScene scene = RobotEnemy();
        scene.Command(new[] { "grab" });
        GameObject wreck = FrameLoop.Objects.Single(o => o.name == "Wreck(Clone)");
        Assert.False(scene.TrafficCar.activeSelf);
        Assert.Same(scene.Hand.transform, wreck.transform.parent);
        // The wreck rides in the hand at a fixed local offset, and the hand's collider has been
        // switched off.
        Assert.Equal("(0.00, 1.50, 0.50)", wreck.transform.localPosition.ToString());
        Assert.False(scene.Hand.GetComponent<BoxCollider>().enabled);

        scene.Command(new[] { "throw" });
        // The release comes between 0.15 and 0.25 seconds after the throw command; the wreck is
        // then a heavy falling body moving at 64 along the enemy's forward.
        FrameLoop.Run(0.15f);
        Assert.NotNull(wreck.transform.parent);
        FrameLoop.Run(0.1f);
        var body = wreck.GetComponent<Rigidbody>();
        Assert.Null(wreck.transform.parent);
        Assert.Equal((2500f, true, false), (body.mass, body.useGravity, body.isKinematic));
        Assert.Equal(64, Along(body.velocity, scene.Enemy.transform.forward), 2);
    }

    [Fact]
    public void Humanoid_fires_each_frame_aims_the_gun_and_pins_the_left_hand()
    {
        BattleScene scene = Shooting();
        HumanoidAI humanoid = scene.Humanoid;
        int weapon = System.Array.FindIndex(humanoid.WeaponLists, w => w.activeSelf);
        int shots = Shots();
        // Each frame should add exactly one Bullet clone.
        FrameLoop.Step();
        Assert.Equal(shots + 1, Shots());
        Transform gun = humanoid.GunsLists[weapon].transform;
        // The gun must point at the player robot plus TargetOffset, and the left hand's IK goal
        // must sit at full weight on the active weapon's LeftIks entry.
        Vector3 aim = scene.Robot.transform.position + humanoid.TargetOffset - gun.position;
        Assert.Equal(aim.magnitude, Along(aim, gun.forward), 3);
        Animator anim = scene.Enemy.HumanoidAIAnim;
        Assert.Equal(1, anim.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(humanoid.LeftIks[weapon].position.ToString(), anim.GetIKPosition(AvatarIKGoal.LeftHand).ToString());

        // The player's car is a target too, aimed at without the offset.
        scene.Vehicles[0].SetActive(true);
        scene.Vehicles[0].transform.position = new Vector3(4, 0, 10);
        humanoid.Target = scene.Vehicles[0].transform;
        FrameLoop.Step();
        Assert.True(humanoid.shoot);
        aim = scene.Vehicles[0].transform.position - gun.position;
        Assert.Equal(aim.magnitude, Along(aim, gun.forward), 3);
    }

    [Theory]
    [InlineData("inactive")]
    [InlineData("dead")]
    [InlineData("no player")]
    [InlineData("not aiming")]
    public void Humanoid_holds_fire(string why)
    {
        BattleScene scene = Shooting();
        if (why == "inactive") scene.Robot.SetActive(false);
        if (why == "dead") scene.Robot.GetComponent<MyThirdPersonCharacter>().dead = true;
        if (why == "no player") Object.Destroy(scene.Robot.GetComponent<MyThirdPersonCharacter>());
        if (why == "not aiming") scene.Enemy.HumanoidAIAnim.Play("car throw", 1, 0);
        // Shots are counted after 0.05 seconds, and the count must not change over the next half
        // second.
        FrameLoop.Run(0.05f);
        int shots = Shots();
        FrameLoop.Run(0.5f);
        Assert.False(scene.Humanoid.shoot);
        Assert.Equal(shots, Shots());
    }

    [Fact]
    public void Humanoid_shows_one_weapon_switches_fires_by_index_and_hides_all_when_disabled()
    {
        BattleScene scene = RobotEnemy();
        HumanoidAI humanoid = scene.Humanoid;
        Assert.Single(humanoid.WeaponLists, w => w.activeSelf);
        humanoid.SelectWeapon(2);
        Assert.Equal(new[] { false, false, true }, humanoid.WeaponLists.Select(w => w.activeSelf));
        // With three weapons, index 3 is out of range and leaves weapon 2 shown.
        humanoid.SelectWeapon(3);
        Assert.True(humanoid.WeaponLists[2].activeSelf);
        humanoid.LaunchWeapon(1);
        Assert.Equal(humanoid.WeaponLists[1].transform.position.ToString(), FrameLoop.Objects.Single(o => o.name == "Bullet(Clone)").transform.position.ToString());
        humanoid.gameObject.SetActive(false);
        Assert.All(humanoid.WeaponLists, w => Assert.False(w.activeSelf));
    }

    [Fact]
    public void Car_enemy_drives_to_the_player_and_turns_robot_within_target_distance()
    {
        BattleScene scene = Battle();
        RobotAI enemy = scene.Enemy;
        Assert.Same(scene.Robot.transform, enemy.Target);
        FrameLoop.Run(1);
        // After one second of driving, z is expected at 20 - 3.5 = 16.5, still in car form.
        Assert.Equal(20 - 3.5f, enemy.transform.position.z, 1);
        Assert.Equal(RobotAI.TransformStates.car, enemy.TransformState);
        Assert.False(enemy.TransformableBotAnim.GetBool("to robot"));

        FrameLoop.Run(2);
        Assert.Equal(RobotAI.TransformStates.robot, enemy.TransformState);
        Assert.True(enemy.TransformableBotAnim.GetBool("to robot"));
        // Two seconds later the bot is set to turn robot, but the humanoid appears only one second
        // after that, with the player as its target.
        Assert.False(enemy.HumanoidAI.activeSelf);
        FrameLoop.Run(1);
        Assert.False(enemy.TransformableBot.activeSelf);
        Assert.True(enemy.HumanoidAI.activeSelf);
        Assert.Same(scene.Robot.transform, scene.Humanoid.Target);

        scene.Robot.transform.position = new Vector3(-20, 0, 5);
        FrameLoop.Step();
        // With the player far off toward -x, the robot walks at full speed with a positive yaw,
        // and two seconds later it faces the player.
        Assert.Equal(1, enemy.HumanoidAIAnim.GetFloat("speed"), 3);
        Assert.True(enemy.HumanoidAIAnim.GetFloat("yaw") > 0);
        FrameLoop.Run(2);
        Vector3 toPlayer = scene.Robot.transform.position - enemy.transform.position;
        Assert.Equal(toPlayer.magnitude, Along(toPlayer, enemy.transform.forward), 1);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Enemy_dies_as_a_car_in_its_effect_or_as_a_robot_that_stops_shooting_and_is_gone_10s_later(bool asRobot)
    {
        BattleScene scene = asRobot ? Shooting() : Battle();
        RobotAI enemy = scene.Enemy;
        scene.Command(new[] { "kill" });
        Assert.True(enemy.dead);
        if (asRobot)
        {
            Assert.False(scene.Humanoid.shoot);
            Assert.True(enemy.HumanoidAIAnim.GetBool("dead"));
            FrameLoop.Run(0.5f);
            Assert.False(scene.Humanoid.shoot);
        }
        else
        {
            Assert.Same(enemy.CarDeadEffect, enemy.GetComponent<DamageManager>().Effect);
            Assert.Equal(enemy.transform.position.ToString(), FrameLoop.Objects.Single(o => o.name == "Car dead effect(Clone)").transform.position.ToString());
        }
        Assert.Equal(asRobot ? 0 : 1, FrameLoop.Objects.Count(o => o.name == "Car dead effect(Clone)"));
        // Both cases wait 9.9 seconds after the kill, since the robot case already ran 0.5, and
        // expect the enemy gone 0.2 seconds later. Only a car death leaves the dead effect.
        FrameLoop.Run(asRobot ? 9.4f : 9.9f);
        Assert.True(enemy);
        FrameLoop.Run(0.2f);
        Assert.False(enemy);
    }

    [Fact]
    public void Bike_approaches_beyond_30_waits_between_and_fires_a_second_after_coming_within_10()
    {
        BattleScene scene = Battle();
        RobotBikeController bike = scene.Bike;
        FrameLoop.Run(1);
        // After one second the bike is 33 from the player. From four seconds on it holds its place
        // and fires nothing while the player is beyond 10.
        Assert.Equal(33, Vector3.Distance(bike.transform.position, scene.Robot.transform.position), 1);
        FrameLoop.Run(3);
        Vector3 held = bike.transform.position;
        FrameLoop.Run(1);
        Assert.Equal(held.ToString(), bike.transform.position.ToString());
        Assert.Equal(0, Shots("Bike bullet"));

        // With the player 5 away along +x, the bike faces +x within 0.9 seconds. It fires first
        // between 0.9 and 1.1 seconds, then once more a second later.
        scene.Robot.transform.position = held + new Vector3(5, 0, 0);
        FrameLoop.Run(0.9f);
        Assert.Equal(0, Shots("Bike bullet"));
        Assert.Equal(1, bike.transform.forward.x, 3);
        FrameLoop.Run(0.2f);
        Assert.Equal(1, Shots("Bike bullet"));
        FrameLoop.Run(1);
        Assert.Equal(2, Shots("Bike bullet"));

        bike.offthis_obj();
        Assert.False(bike.gameObject.activeSelf);
    }

    [Fact]
    public void Bike_dies_into_its_wreck_pushed_along_the_targets_forward_and_gone_after_3s()
    {
        BattleScene scene = Battle();
        RobotBikeController bike = scene.Bike;
        // Turning the player 90 degrees about y points its forward along +x, so both wreck bodies
        // should move at 20 along x.
        scene.Robot.transform.rotation = Quaternion.Euler(0, 90, 0);
        scene.Command(new[] { "killbike" });
        Assert.True(bike.dead);
        Assert.False(bike.gameObject.activeSelf);
        GameObject wreck = FrameLoop.Objects.Single(o => o.name == "Dead bike(Clone)");
        Assert.Equal(bike.transform.position.ToString(), wreck.transform.position.ToString());
        Rigidbody[] bodies = wreck.GetComponentsInChildren<Rigidbody>();
        Assert.Equal(2, bodies.Length);
        Assert.All(bodies, body => Assert.Equal(20, body.velocity.x, 3));
        // The wreck is gone between 2.9 and 3.1 seconds after the kill.
        FrameLoop.Run(2.9f);
        Assert.True(wreck);
        FrameLoop.Run(0.2f);
        Assert.False(wreck);
    }
}
