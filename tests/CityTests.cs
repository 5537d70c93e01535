/*
 * Checks the random city generator inside a fresh CityScene that has played one frame. Each test
 * then drives the generator's public cycle, change and setup calls and reads back its layout
 * string, its Rows and Collums, and the CityGOs it spawned with their names, tags, poses and
 * scales. Tags are read as the prefab array a piece came from, so the sorted distinct tags show
 * which colour or environment set built the city. The last two tests check the scene's Looker and
 * Spinner against frames played by FrameLoop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CityTests
{
    /// <summary>
    /// The single frame is what lets the first test find a full 4x4 city already laid out, and
    /// every other test starts from that state.
    /// </summary>
    static RandomCityGenerator Started()
    {
        var scene = new CityScene();
        FrameLoop.Step();
        return scene.City;
    }

    /// <summary>
    /// Sorting the distinct tags makes the result independent of how many pieces of each kind were
    /// rolled and of their order.
    /// </summary>
    static string[] Arrays(RandomCityGenerator city) => city.CityGOs.Select(go => go.tag).Distinct().OrderBy(tag => tag).ToArray();

    [Fact]
    public void Start_lays_out_a_4x4_grid_with_one_child_per_cell()
    {
        RandomCityGenerator city = Started();
        // Each line is one row and each digit one cell; index 4 of CityGOs is the first cell of
        // the second row, so the list is row-major. The names below pair 3 with an intersection, 1
        // with a vertical street, 2 with a horizontal street and 0 with a block.
        Assert.Equal("3113\n2002\n2002\n3113\n", city.CityLayoutString);
        Assert.Equal(16, city.CityGOs.Count);
        Assert.All(city.CityGOs, go => Assert.Same(city.transform, go.transform.parent));
        Assert.Equal(new[] { "CityBlocksPrefabs", "CityIntersectionsPrefabs", "CityStreetsPrefabs" }, Arrays(city));
        GameObject first = city.CityGOs[0];
        Assert.Equal("CityIntersection_1_-2R -2C ", first.name);
        Assert.Equal((2f, 0f, 2f), (first.transform.position.x, first.transform.position.y, first.transform.position.z));
        Assert.StartsWith("CityStreetVert_1_-2R -1C", city.CityGOs[1].name);
        Assert.StartsWith("CityStreetHorz_1_-1R -2C", city.CityGOs[4].name);
        Assert.Matches("^CityBlock[01]_1_-1R -1C $", city.CityGOs[5].name);
    }

    [Fact]
    public void Regenerating_destroys_the_old_city_and_builds_anew()
    {
        RandomCityGenerator city = Started();
        GameObject[] old = city.CityGOs.ToArray();
        city.GenerateRandomCity();
        // The old pieces are only checked after a frame, because Object.Destroy removes an object
        // at the end of the frame rather than at once.
        FrameLoop.Step();
        Assert.All(old, go => Assert.False(go));
        Assert.Equal(16, FrameLoop.Objects.Count(o => o.transform.parent == city.transform));
        Assert.All(city.CityGOs, go => Assert.True(go));
    }

    [Fact]
    public void Changing_environment_toggles_to_the_space_arrays_whose_blocks_may_roll_over()
    {
        RandomCityGenerator city = Started();
        city.ChangeEnvironment();
        Assert.Equal(CityEnvironmentTypes.OuterSpace, city.CurrentEnvironment);
        Assert.Equal(new[] { "SpaceBlocksPrefabs", "SpaceIntersectionsPrefabs", "SpaceStreetsPrefabs" }, Arrays(city));

        // A fixed seed makes the block rolls repeat from run to run. Three grid cycles go from 4
        // to 16x16, so 256 cells give many blocks a chance to roll.
        Random.InitState(1);
        city.CycleSquareDimensions();
        city.CycleSquareDimensions();
        city.CycleSquareDimensions();
        // A piece counts as rolled over when its up vector, turned into the world, points down,
        // with a y below -0.99.
        GameObject[] rolled = city.CityGOs.Where(go => (go.transform.rotation * Vector3.up).y < -0.99f).ToArray();
        Assert.NotEmpty(rolled);
        Assert.All(rolled, go => Assert.Equal("SpaceBlocksPrefabs", go.tag));

        city.ChangeEnvironment();
        Assert.Equal(CityEnvironmentTypes.Ground, city.CurrentEnvironment);
        Assert.All(city.CityGOs, go => Assert.True((go.transform.rotation * Vector3.up).y > 0.99f));
    }

    [Fact]
    public void Cycling_colour_builds_from_each_colours_arrays_and_wraps_to_normal()
    {
        RandomCityGenerator city = Started();
        // The empty string stands for Normal, the last step, whose arrays carry no colour prefix.
        foreach (string colour in new[] { "Blue", "Red", "Dark", "Yellow", "White", "Gray", "" })
        {
            city.CycleCityColor();
            Assert.Equal(colour == "" ? "Normal" : colour, city.CurrentCityColor.ToString());
            Assert.Equal(new[] { colour + "CityBlocksPrefabs", colour + "CityIntersectionsPrefabs", colour + "CityStreetsPrefabs" }, Arrays(city));
        }
    }

    [Fact]
    public void Cycling_grid_size_goes_through_the_presets_and_wraps_to_small()
    {
        RandomCityGenerator city = Started();
        foreach (int size in new[] { 8, 12, 16, 4 })
        {
            city.CycleSquareDimensions();
            Assert.Equal((size, size, size * size), (city.Rows, city.Collums, city.CityGOs.Count));
        }
        Assert.Equal(LayoutGridSizeTypes.Small_4x4, city.CurrentLayoutGridSize);
    }

    [Fact]
    public void Changing_size_scales_and_spaces_the_city_by_the_preset_and_wraps_to_small()
    {
        RandomCityGenerator city = Started();
        foreach (float scale in new[] { 1.5f, 2f, 1f })
        {
            city.ChangeSize();
            Assert.Equal(scale, city.CityScale.x);
            Assert.All(city.CityGOs, go => Assert.Equal(scale, go.transform.localScale.y));
            // The first cell's x is twice the scale: 3 at 1.5, 4 at 2, and back to 2 at 1.
            Assert.Equal(2 * scale, city.CityGOs[0].transform.position.x);
        }
        Assert.Equal(SizeTypes.Small, city.CurrentSize);
    }

    [Fact]
    public void Options_are_stored_without_a_rebuild_and_custom_rows_and_collums_win()
    {
        RandomCityGenerator city = Started();
        city.SetupCityOptions(CityColorTypes.Red, CityEnvironmentTypes.OuterSpace, LayoutGridSizeTypes.Medium_8x8, false, 5, 7);
        // With custom dimensions off, the 8x8 preset wins over the 5 and 7. The call does not
        // rebuild, so the old city's 16 pieces remain.
        Assert.Equal((8, 8), (city.Rows, city.Collums));
        Assert.Equal(16, city.CityGOs.Count);

        city.SetupCityOptions(CityColorTypes.Red, CityEnvironmentTypes.Ground, LayoutGridSizeTypes.Medium_8x8, true, 5, 7);
        Assert.Equal((5, 7), (city.Rows, city.Collums));
        city.GenerateRandomCity();
        // Five rows of seven columns: the digits repeat every three cells, so rows 0 and 3 carry 3
        // at columns 0, 3 and 6.
        Assert.Equal("3113113\n2002002\n2002002\n3113113\n2002002\n", city.CityLayoutString);
        Assert.Equal(new[] { "RedCityBlocksPrefabs", "RedCityIntersectionsPrefabs", "RedCityStreetsPrefabs" }, Arrays(city));
    }

    [Fact]
    public void Width_and_height_step_by_3_to_19_then_back_to_3_with_no_intersections_past_15()
    {
        RandomCityGenerator city = Started();
        for (int rows = 7; rows <= 19; rows += 3)
        {
            city.ChangeCityWidth();
            city.ChangeCityHeight();
            Assert.Equal((rows, rows), (city.Rows, city.Collums));
        }
        string[] lines = city.CityLayoutString.Split('\n');
        // At 19 columns, intersections stop at column 15, and columns 16 to 18 hold 1 in the first
        // row and 0 in the last.
        Assert.Equal("3113113113113113111", lines[0]);
        Assert.Equal("2002002002002002000", lines[18]);
        city.ChangeCityWidth();
        // One more step past 19 wraps to 3; with both dimensions wrapped, the city is 3x3, or 9
        // pieces.
        Assert.Equal((3, 19), (city.Rows, city.Collums));
        city.ChangeCityHeight();
        Assert.Equal(9, city.CityGOs.Count);
    }

    [Fact]
    public void Looker_faces_its_target_every_frame()
    {
        var scene = new CityScene();
        FrameLoop.Step();
        Vector3 toTarget = (scene.Looker.LookAtTransform.position - scene.Looker.transform.position).normalized;
        // A dot product of 1 between unit vectors means they point the same way, compared to 4
        // decimal places.
        Assert.Equal(1, Dot(scene.Looker.transform.forward, toTarget), 4);
        scene.Looker.LookAtTransform.position = new Vector3(-8, 5, 0);
        FrameLoop.Step();
        Assert.Equal(1, Dot(scene.Looker.transform.forward, new Vector3(-1, 0, 0)), 4);
    }

    static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    [Fact]
    public void Spinner_turns_about_world_y_at_its_speed_and_drops_any_tilt()
    {
        var scene = new CityScene();
        scene.Spinner.RotationSpeed = 90;
        // Starts tilted 30 degrees about x. After one second at 90 degrees a second, the yaw must
        // read 90 and the tilt 0.
        scene.Spinner.transform.rotation = Quaternion.Euler(30, 0, 0);
        FrameLoop.Run(1);
        Assert.Equal(90, scene.Spinner.transform.eulerAngles.y, 2);
        Assert.Equal(0, scene.Spinner.transform.eulerAngles.x, 2);
    }
}
