/*
 * Drives a battle scene through the change between robot and vehicle and checks its timing and
 * what carries over. Vehicle to robot and robot to vehicle each take about a second of the change
 * clip: the form is still hidden at 0.9 s and shown by 1.1 s. An armed robot waits half a second
 * before hiding. Health is moved as the pair of DamageManager fields HP and hp, and the scene's
 * four chasers are checked to retarget at the form that appears.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Steps one frame so the selected vehicle is shown and its camera set before the test acts.
    /// </summary>
    static BattleScene Battle(int vehicle = 0)
    {
        var scene = new BattleScene(vehicle);
        FrameLoop.Step();
        return scene;
    }

    static void Health(GameObject form, int HP, int hp)
    {
        form.GetComponent<DamageManager>().HP = HP;
        form.GetComponent<DamageManager>().hp = hp;
    }

    static void AssertHealth(GameObject form, int HP, int hp) =>
        Assert.Equal((HP, hp), (form.GetComponent<DamageManager>().HP, form.GetComponent<DamageManager>().hp));

    /// <summary>
    /// The two spawners, the enemy and the bike must all aim at the same transform.
    /// </summary>
    static void AssertChased(BattleScene scene, GameObject form)
    {
        Assert.Same(form.transform, scene.CarSpawner.Target);
        Assert.Same(form.transform, scene.BikeSpawner.Target);
        Assert.Same(form.transform, scene.Enemy.Target);
        Assert.Same(form.transform, scene.Bike.Target);
    }

    [Fact]
    public void Start_shows_the_selected_vehicle_and_points_its_camera_at_it()
    {
        BattleScene scene = Battle(1);
        Assert.False(scene.Player.Player_Selection[0].activeSelf);
        Assert.True(scene.Player.Player_Selection[1].activeSelf);
        Assert.Same(scene.Vehicles[1].transform, scene.Player.TransformedList[1].Cam.GetComponent<BikeCamera>().target);
    }

    [Fact]
    public void Robot_turns_vehicle_when_the_clip_ends_carrying_its_health_and_drawing_the_enemies()
    {
        BattleScene scene = Battle(1);
        // Position and health are set before the change so the test can see them carried over.
        scene.Robot.transform.position = new Vector3(3, 0, 4);
        Health(scene.Robot, 80, 60);
        scene.Player.TransformRobot(1);
        Assert.False(scene.Robot.activeSelf);
        Assert.True(scene.Player.GenericObj.activeSelf);
        // The change object appears where the robot stood, and a "transform" value of 0 plays the
        // robot-to-vehicle clip.
        Assert.Equal("(3.00, 0.00, 4.00)", scene.Player.GenericObj.transform.position.ToString());
        Assert.Equal(0, scene.Player.GenericAnim.GetInteger("transform"));
        FrameLoop.Run(0.9f);
        Assert.False(scene.Vehicles[1].activeSelf);

        FrameLoop.Run(0.2f);
        Transformed vehicle = scene.Player.TransformedList[1];
        Assert.False(scene.Player.GenericObj.activeSelf);
        Assert.True(scene.Vehicles[1].activeSelf);
        // The vehicle appears one unit above the robot's spot: (3, 0, 4) becomes (3, 1, 4).
        Assert.Equal("(3.00, 1.00, 4.00)", scene.Vehicles[1].transform.position.ToString());
        Assert.True(vehicle.Controls.activeSelf && vehicle.Cam.enabled && scene.Player.BikeCam.activeSelf);
        Assert.False(scene.Player.RobotCam.activeSelf || scene.Player.Controls.activeSelf);
        AssertHealth(scene.Vehicles[1], 80, 60);
        AssertChased(scene, scene.Vehicles[1]);
    }

    [Fact]
    public void An_armed_robot_waits_half_a_second_before_transforming()
    {
        BattleScene scene = Battle();
        scene.Robot.GetComponent<MyThirdPersonUserControl>().Arm(2);
        scene.Player.TransformRobot(0);
        Assert.Equal(1, scene.Robot.GetComponent<MyThirdPersonUserControl>().armed);
        // After 0.45 s the robot is still shown; after 0.55 s in all it is hidden and the change
        // object shown.
        FrameLoop.Run(0.45f);
        Assert.True(scene.Robot.activeSelf);
        FrameLoop.Run(0.1f);
        Assert.False(scene.Robot.activeSelf);
        Assert.True(scene.Player.GenericObj.activeSelf);
    }

    [Fact]
    public void Vehicle_turns_back_into_the_robot_at_its_place_with_its_health_camera_and_controls()
    {
        BattleScene scene = Battle();
        scene.Player.TransformRobot(0);
        // 1.1 s lets the first change finish, so the vehicle is active before turning back.
        FrameLoop.Run(1.1f);
        scene.Vehicles[0].transform.position = new Vector3(7, 1, 2);
        scene.Vehicles[0].transform.rotation = Quaternion.Euler(0, 45, 0);
        Health(scene.Vehicles[0], 50, 40);
        scene.Player.TransFormBack();
        Transformed vehicle = scene.Player.TransformedList[0];
        Assert.False(scene.Vehicles[0].activeSelf || vehicle.Controls.activeSelf || vehicle.Cam.enabled);
        Assert.Equal(1, scene.Player.GenericAnim.GetInteger("transform"));
        AssertHealth(scene.Robot, 50, 40);
        // The robot takes 50/40 as soon as the change back starts, and the vehicle's health is
        // then changed to 30/20 so the test can see the robot read it again when the clip ends.
        Health(scene.Vehicles[0], 30, 20);
        FrameLoop.Run(0.9f);
        Assert.False(scene.Robot.activeSelf);

        FrameLoop.Run(0.2f);
        Assert.True(scene.Robot.activeSelf && scene.Player.RobotCam.activeSelf && scene.Player.Controls.activeSelf);
        Assert.False(scene.Player.BikeCam.activeSelf || scene.Player.GenericObj.activeSelf);
        Assert.Equal("(7.00, 1.00, 2.00)", scene.Robot.transform.position.ToString());
        // The vehicle's 45° yaw is not kept: the robot comes back upright with a y angle of 0.
        Assert.Equal(0, scene.Robot.transform.eulerAngles.y);
        Assert.Same(scene.Player.RobotHead, scene.Player.RoboCam.target);
        AssertHealth(scene.Robot, 30, 20);
        AssertChased(scene, scene.Robot);
    }
}
