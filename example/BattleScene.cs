// The battle: the player robot with its vehicles and Transformation, a car enemy and a bike enemy
// from their spawners, and a traffic car. The commands are the player's buttons and the host's
// part: positions, triggers, animation states and hits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Builds the whole scene in its constructor; the enemy, humanoid, hand and bike properties search
/// for the spawned copies, so they give null or throw until one frame has run the spawners' Start.
/// </summary>
public class BattleScene : ExampleScene
{
    public readonly GameObject Robot;
    public readonly Transformation Player;
    /// <summary>
    /// Its length of two sizes the player's TransformedList and Player_Selection, and the
    /// SelectedHorse pref indexes all three, so that pref must be 0 or 1.
    /// </summary>
    public readonly GameObject[] Vehicles = new GameObject[2];
    public readonly TransformableAISpawner CarSpawner;
    public readonly AISpawner BikeSpawner;
    public readonly GameObject TrafficCar;

    /// <summary>The vehicle is the SelectedHorse pref, which a vehicle-selection scene would set.</summary>
    public BattleScene(int vehicle = 0) : base(2)
    {
        // Set inside the body, after the base constructor's FrameLoop.Reset has emptied every
        // pref; any value but 0 or 1 makes Vehicle and State fail on the array index.
        PlayerPrefs.SetInt("SelectedHorse", vehicle);

        Robot = Make("Robot", null, Vector3.zero);
        Robot.AddComponent<MyThirdPersonCharacter>();
        Robot.AddComponent<MyThirdPersonUserControl>();
        var health = Robot.AddComponent<DamageManager>();
        health.HP = health.hp = 100;
        Player = Make<Transformation>("Transformation", null, Vector3.zero);
        Player.Robot = Robot;
        Player.RobotHead = Make("Head", Robot.transform, new Vector3(0, 1.8f, 0)).transform;
        Player.Controls = Make("Robot controls", null, Vector3.zero);
        Player.RoboCam = Make<FreeLookCam>("Robot camera", null, new Vector3(0, 3, -6));
        Player.RoboCam.SetTarget(Player.RobotHead);
        Player.RobotCam = Player.RoboCam.gameObject;
        // One parent for every vehicle camera; State counts a vehicle camera as on only when this
        // parent is active and that camera is enabled.
        Player.BikeCam = Make("Vehicle cameras", null, Vector3.zero);
        Player.BikeCam.SetActive(false);
        // Kept inactive; State names the player as transforming when neither the robot nor the
        // selected vehicle is active.
        Player.GenericObj = Make("Generic", null, Vector3.zero);
        Player.GenericObj.SetActive(false);
        Player.GenericAnim = Player.GenericObj.AddComponent<Animator>();
        Player.TransformedList = new Transformed[Vehicles.Length];
        Player.Player_Selection = new GameObject[Vehicles.Length];
        for (int i = 0; i < Vehicles.Length; i++)
        {
            Vehicles[i] = Make("Vehicle " + i, null, Vector3.zero);
            Vehicles[i].AddComponent<DamageManager>();
            Vehicles[i].AddComponent<RCC_CarControllerV3>();
            Vehicles[i].SetActive(false);
            GameObject controls = Make("Vehicle controls " + i, null, Vector3.zero);
            controls.SetActive(false);
            var cam = Make<Camera>("Vehicle camera " + i, Player.BikeCam.transform, new Vector3(0, 3, -6));
            cam.gameObject.AddComponent<BikeCamera>();
            // Entry i pairs Vehicles[i] with its own controls and camera, so the one SelectedHorse
            // index picks matching objects in both arrays.
            Player.TransformedList[i] = new Transformed { TransformedObj = Vehicles[i], Controls = controls, Cam = cam };
            Player.Player_Selection[i] = Make("Vehicle selection " + i, null, Vector3.zero);
            Player.Player_Selection[i].SetActive(false);
        }

        // The spawner sits 20 units ahead of the origin; on the first frame its Start places an
        // active copy of the inactive prefab there and points it at the robot.
        CarSpawner = Make<TransformableAISpawner>("Car enemy spawner", null, new Vector3(0, 0, 20));
        CarSpawner.Target = Robot.transform;
        CarSpawner.AIPrefab = CarEnemyPrefab();
        BikeSpawner = Make<AISpawner>("Bike enemy spawner", null, new Vector3(0, 0, -35));
        BikeSpawner.Target = Robot.transform;
        BikeSpawner.AIPrefab = BikeEnemyPrefab();
        Player.AISpawner = CarSpawner;
        Player.AiSpawner = BikeSpawner;

        TrafficCar = Make("Traffic car", null, new Vector3(5, 0, 15));
        // The grab command hands the enemy's hand this object's collider, the BoxCollider added
        // next.
        TrafficCar.tag = "TrafficCar";
        TrafficCar.AddComponent<BoxCollider>();
        // The wreck prefab lives under the inactive Prefabs and is kinematic, so it does not move
        // by its velocity; State finds its copy by the name Wreck(Clone).
        var wreck = Make<Rigidbody>("Wreck", Prefabs, Vector3.zero);
        wreck.isKinematic = true;
        TrafficCar.AddComponent<TSSimpleCar>().DeadIts = wreck.gameObject;
    }

    RobotAI CarEnemyPrefab()
    {
        var enemy = Make<RobotAI>("Car enemy", Prefabs, Vector3.zero);
        // Inactive, so the spawner's copy also starts inactive until the spawner has placed and
        // activated it.
        enemy.gameObject.SetActive(false);
        enemy.navAgent = enemy.gameObject.AddComponent<NavMeshAgent>();
        enemy.gameObject.AddComponent<DamageManager>();
        enemy.gameObject.AddComponent<EnemyAnimationHost>();
        enemy.TargetDistance = 10;
        enemy.CarDeadEffect = Make("Car dead effect", Prefabs, Vector3.zero);
        enemy.TransformableBot = Make("Transformable bot", enemy.transform, Vector3.zero);
        enemy.TransformableBotAnim = enemy.TransformableBot.AddComponent<Animator>();
        enemy.HumanoidAI = Make("Humanoid", enemy.transform, Vector3.zero);
        enemy.HumanoidAI.SetActive(false);
        var humanoid = enemy.HumanoidAI.AddComponent<HumanoidAI>();
        enemy.HumanoidAIAnim = humanoid.GetComponent<Animator>();
        humanoid.RoboParent = enemy;
        humanoid.TargetOffset = new Vector3(0, 1.5f, 0);
        // One bullet prefab serves all three weapons, so State counts the shots of all three
        // together by the name Bullet(Clone).
        GameObject bullet = Make("Bullet", Prefabs, Vector3.zero);
        // Three parallel arrays indexed by weapon number: the weapon and fire commands pass that
        // number straight through, so only 0 to 2 name a weapon.
        humanoid.WeaponLists = new GameObject[3];
        humanoid.GunsLists = new GameObject[3];
        humanoid.LeftIks = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            var weapon = Make<WeaponLauncher>("Weapon " + i, enemy.HumanoidAI.transform, new Vector3(0.3f, 1.4f, 0.5f));
            weapon.Projectile = bullet;
            // Every weapon starts hidden; State reports the index of the first active one, or -1
            // when none is shown.
            weapon.gameObject.SetActive(false);
            humanoid.WeaponLists[i] = weapon.gameObject;
            humanoid.GunsLists[i] = Make("Gun " + i, weapon.transform, Vector3.zero);
            humanoid.LeftIks[i] = Make("Left hand target " + i, weapon.transform, new Vector3(0, 0, 0.4f)).transform;
        }
        var hand = Make<HandPickUp>("Hand", enemy.HumanoidAI.transform, new Vector3(0.5f, 1.5f, 0.5f));
        // The grab command fires the hand's trigger only while this BoxCollider is enabled.
        hand.gameObject.AddComponent<BoxCollider>();
        hand.ParentAnim = enemy.HumanoidAIAnim;
        hand.Ref = Make("Hold point", hand.transform, new Vector3(0, 1.5f, 0.5f)).transform;
        return enemy;
    }

    RobotBikeController BikeEnemyPrefab()
    {
        var bike = Make<RobotBikeController>("Bike enemy", Prefabs, Vector3.zero);
        bike.gameObject.SetActive(false);
        var gun = Make<WeaponLauncher>("Bike gun", bike.transform, new Vector3(0, 1, 0.5f));
        gun.Projectile = Make("Bike bullet", Prefabs, Vector3.zero);
        bike.WeaponLists = new[] { gun.gameObject };
        bike.DeadAI = Make("Dead bike", Prefabs, Vector3.zero);
        Make<Rigidbody>("Dead bike rider", bike.DeadAI.transform, Vector3.zero);
        Make<Rigidbody>("Dead bike frame", bike.DeadAI.transform, Vector3.zero);
        return bike;
    }

    /// <summary>The copy of a prefab that a spawner or a script made: a root of the scene.</summary>
    static T Spawned<T>() =>
        FrameLoop.Objects.Where(o => o.transform.parent == null).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Spawned keeps only root objects, which leaves out the prefabs under Prefabs, and takes the
    /// first in creation order; it gives null before the spawner's Start has run.
    /// </summary>
    public RobotAI Enemy => Spawned<RobotAI>();
    public HumanoidAI Humanoid => Enemy.HumanoidAI.GetComponent<HumanoidAI>();
    /// <summary>
    /// Matching on the root leaves out the prefab's own Hand, whose root is Prefabs; First throws
    /// when the enemy copy has no such child.
    /// </summary>
    public GameObject Hand => FrameLoop.Objects.First(o => o.name == "Hand" && o.transform.root == Enemy.transform);
    public RobotBikeController Bike => Spawned<RobotBikeController>();
    public GameObject Vehicle => Vehicles[PlayerPrefs.GetInt("SelectedHorse")];

    public override string Commands =>
        "move X Z, grab, throw, aim, weapon N, fire N, kill, killbike, hidebike, transform, back, arm N";

    public override bool Command(string[] words)
    {
        switch (words[0])
        {
            // Moves whichever form is showing: the robot while it is active, otherwise the
            // selected vehicle, at ground height; move 3 -2.5 puts it at (3, 0, -2.5).
            case "move":
                (Robot.activeSelf ? Robot : Vehicle).transform.position = new Vector3(Number(words[1]), 0, Number(words[2]));
                break;
            case "grab":
                // Mirrors a trigger that only reports while its collider is enabled, by sending
                // OnTriggerEnter with the traffic car's collider as though the car had entered the
                // hand.
                if (Hand.GetComponent<BoxCollider>().enabled)
                    Hand.SendMessage("OnTriggerEnter", TrafficCar.GetComponent<Collider>());
                break;
            case "throw": Enemy.HumanoidAIAnim.Play("car throw", 2, 0); break;
            case "aim": Enemy.HumanoidAIAnim.Play("rifle idle", 1, 0); break;
            case "weapon": Humanoid.SelectWeapon(int.Parse(words[1])); break;
            case "fire": Humanoid.LaunchWeapon(int.Parse(words[1])); break;
            case "kill": Enemy.gameObject.SendMessage("Die"); break;
            case "killbike": Bike.gameObject.SendMessage("Die"); break;
            case "hidebike": Bike.offthis_obj(); break;
            // Uses the same SelectedHorse index that Vehicle and State read.
            case "transform": Player.TransformRobot(PlayerPrefs.GetInt("SelectedHorse")); break;
            case "back": Player.TransFormBack(); break;
            case "arm": Robot.GetComponent<MyThirdPersonUserControl>().Arm(int.Parse(words[1])); break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// Invariant culture, so a dot is the decimal point whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public override string State()
    {
        RobotAI enemy = Enemy;
        // The null check covers only the enemy; its HumanoidAI object must carry a HumanoidAI
        // component, which the prefab gives it.
        HumanoidAI humanoid = enemy?.HumanoidAI.GetComponent<HumanoidAI>();
        // The bike has no gone case, so State needs the bike spawner's Start to have run.
        RobotBikeController bike = Bike;
        // Wreck(Clone) exists only once something has copied the wreck prefab; State calls it held
        // while it has a parent and thrown once it has none.
        GameObject wreck = FrameLoop.Objects.FirstOrDefault(o => o.name == "Wreck(Clone)");
        // The robot wins when both are active; when neither is, GenericObj is picked and reported
        // as transforming.
        GameObject form = Robot.activeSelf ? Robot : Vehicle.activeSelf ? Vehicle : Player.GenericObj;
        // The camera and controls reported are those of the selected vehicle, even while the
        // player is a robot.
        Transformed vehicle = Player.TransformedList[PlayerPrefs.GetInt("SelectedHorse")];
        return
            "enemy: " + (enemy == null ? "gone" : enemy.TransformState + (enemy.dead ? " (dead)" : "") + " at " + enemy.transform.position +
                ", distance " + Vector3.Distance(enemy.transform.position, enemy.Target.position).ToString("F2", CultureInfo.InvariantCulture) +
                ", target " + enemy.Target.name + ", shooting " + OnOff(humanoid.shoot) +
                ", weapon shown " + Array.FindIndex(humanoid.WeaponLists, w => w.activeSelf)) + "\n" +
            "projectiles fired: enemy " + FrameLoop.Objects.Count(o => o.name == "Bullet(Clone)") +
                ", bike " + FrameLoop.Objects.Count(o => o.name == "Bike bullet(Clone)") + "\n" +
            "grabbed car: " + (wreck == null ? "none" : (wreck.transform.parent ? "held" : "thrown") + " at " + wreck.transform.position +
                ", velocity " + wreck.GetComponent<Rigidbody>().velocity) + "\n" +
            "bike: " + (bike.dead ? "dead" : bike.gameObject.activeSelf ? "riding" : "hidden") + ", distance " +
                Vector3.Distance(bike.transform.position, bike.Target.position).ToString("F2", CultureInfo.InvariantCulture) + "\n" +
            "player: " + (form == Player.GenericObj ? "transforming" : form.name) + " at " + form.transform.position +
                "; robot HP " + Robot.GetComponent<DamageManager>().HP + " hp " + Robot.GetComponent<DamageManager>().hp +
                "; vehicle HP " + Vehicle.GetComponent<DamageManager>().HP + " hp " + Vehicle.GetComponent<DamageManager>().hp + "\n" +
            "robot camera " + OnOff(Player.RobotCam.activeSelf) + " (target " + Player.RoboCam.target?.name + "), controls " + OnOff(Player.Controls.activeSelf) +
                "; vehicle camera " + OnOff(Player.BikeCam.activeSelf && vehicle.Cam.enabled) + " (target " + vehicle.Cam.GetComponent<BikeCamera>().target?.name +
                "), controls " + OnOff(vehicle.Controls.activeSelf) + "\n" +
            "spawners' target: " + CarSpawner.Target.name + ", " + BikeSpawner.Target.name;
    }
}

/// <summary>
/// The host's part for an enemy, as the scene's animation controller would play it: the transform
/// clip's TransformationComplete event comes a second after "to robot" is set, and "dead" leaves
/// the aiming state on layer 1.
/// </summary>
public class EnemyAnimationHost : MonoBehaviour
{
    /// <summary>
    /// Seconds counted while to robot is set; the count stops at 1 and is never reset, so
    /// TransformationComplete is sent at most once per enemy.
    /// </summary>
    float transforming;

    void Update()
    {
        RobotAI enemy = GetComponent<RobotAI>();
        // The short-circuit stops counting at 1: at 1/60 s a frame the sum reaches 1 after about
        // 60 frames, and that frame sends the event; clearing the flag earlier pauses the count
        // without resetting it.
        if (enemy.TransformableBotAnim.GetBool("to robot") && transforming < 1 && (transforming += Time.deltaTime) >= 1)
            gameObject.SendMessage("TransformationComplete");
        // Replayed every frame while dead is set, so the aim state on layer 1 cannot come back and
        // that layer's time restarts each frame.
        if (enemy.HumanoidAIAnim.GetBool("dead"))
            enemy.HumanoidAIAnim.Play("dead", 1, 0);
    }
}
