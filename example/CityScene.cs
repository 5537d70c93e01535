// The city: a generator whose prefab arrays hold blank placeholders, a spinner and a looker. Its
// commands are the generator's buttons.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a generator on a small grid whose every GameObject[] field holds two tagged placeholder
/// prefabs, plus a spinner and a looker; the commands call the generator's buttons.
/// </summary>
public class CityScene : ExampleScene
{
    public readonly RandomCityGenerator City;
    public readonly SciFiCity_RotationScript Spinner;
    public readonly SciFiCity_LookAt Looker;

    public CityScene() : base(0)
    {
        City = Make<RandomCityGenerator>("City", null, Vector3.zero);
        City.CurrentLayoutGridSize = LayoutGridSizeTypes.Small_4x4;
        // Two placeholders for each prefab array, tagged with the array's name.
        foreach (FieldInfo array in typeof(RandomCityGenerator).GetFields().Where(f => f.FieldType == typeof(GameObject[])))
            array.SetValue(City, new[] { Placeholder(array.Name, 0), Placeholder(array.Name, 1) });
        Spinner = Make<SciFiCity_RotationScript>("Spinner", null, new Vector3(0, 10, 0));
        Looker = Make<SciFiCity_LookAt>("Looker", null, new Vector3(0, 5, 0));
        // The looker's target is offset by (3, 4, 4) from the looker at (0, 5, 0), so State's
        // looker rotation shows whether it has turned toward it.
        Looker.LookAtTransform = Make("Look target", null, new Vector3(3, 9, 4)).transform;
    }

    /// <summary>
    /// Names each placeholder after its array and number and tags it with the array's name, so
    /// State can group the city's objects by tag into counts per array.
    /// </summary>
    GameObject Placeholder(string array, int number)
    {
        GameObject prefab = Make(array + " " + number, Prefabs, Vector3.zero);
        prefab.tag = array;
        return prefab;
    }

    public override string Commands => "regen, env, color, grid, size, width, height, options COLOR ENVIRONMENT GRIDSIZE [ROWS COLLUMS]";

    public override bool Command(string[] words)
    {
        switch (words[0])
        {
            case "regen": City.GenerateRandomCity(); break;
            case "env": City.ChangeEnvironment(); break;
            case "color": City.CycleCityColor(); break;
            case "grid": City.CycleSquareDimensions(); break;
            case "size": City.ChangeSize(); break;
            case "width": City.ChangeCityWidth(); break;
            case "height": City.ChangeCityHeight(); break;
            case "options":
                // Rows and columns are read only when six words are given; with fewer, custom is
                // false and both go in as 0. The words options red ground medium_8x8 3 5 give
                // custom true, 3 and 5, since the enum names match case-insensitively.
                bool custom = words.Length > 5;
                City.SetupCityOptions(Enum.Parse<CityColorTypes>(words[1], true), Enum.Parse<CityEnvironmentTypes>(words[2], true),
                    Enum.Parse<LayoutGridSizeTypes>(words[3], true), custom, custom ? int.Parse(words[4]) : 0, custom ? int.Parse(words[5]) : 0);
                break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// The layout text is appended as the generator gives it, and the object counts are grouped by
    /// the tag each object carries.
    /// </summary>
    public override string State() =>
        "environment " + City.CurrentEnvironment + ", colour " + City.CurrentCityColor + ", grid " + City.CurrentLayoutGridSize +
        ", scale " + City.CityScale + ", rows " + City.Rows + ", collums " + City.Collums + "\n" +
        "layout:\n" + City.CityLayoutString +
        "city objects: " + City.CityGOs.Count + " (" + string.Join(", ", City.CityGOs.GroupBy(go => go.tag).Select(g => g.Count() + " from " + g.Key)) + ")\n" +
        "spinner rotation " + Spinner.transform.eulerAngles + ", looker rotation " + Looker.transform.eulerAngles;
}
