/// <summary>
/// Integer identifiers for scenes (0 to 9) and, separately, for baby care sub-scenes (1 to 3);
/// sub-scene values overlap scene values, so the two sets must not be mixed.
/// </summary>
public class ScenesConstants
{
    public const int SCENE_SPLASH = 0;
    public const int SCENE_HOME = 1;
    public const int SCENE_MOMMY_MEDICAL_CARE = 2;
    public const int SCENE_ACTIVITIES_MOMMY = 3;
    public const int SCENE_MATERNITY_DRESS_UP = 4;
    public const int SCENE_BABY_CARE = 5;
    public const int SCENE_DRESS_UP = 6;
    public const int SCENE_BABY_SHOWER = 7;
    public const int SCENE_KNIT = 8;
    public const int SCENE_HOMECOLLECTION = 9;

    public const int SUBSCENE_BABY_CARE_KITCHEN = 1;
    public const int SUBSCENE_BABY_CARE_ROOM = 2;
    public const int SUBSCENE_BABY_CARE_BATH = 3;
}
