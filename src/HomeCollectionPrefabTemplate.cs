/// <summary>
/// Inspector slot of ConfigureHomeCollectionPrefab; the template itself is picked by prefab name in
/// HomeCollectionManager.GetFinalTemplate.
/// </summary>
[System.Serializable]
public class HomeCollectionPrefabTemplate
{
}
