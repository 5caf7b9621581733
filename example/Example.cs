#:project ../src/RyuHayabusaMerc.csproj
// Does the host's part: BepInEx adds the plugin to a new GameObject, then the game starts and its loadout menu lists Mercenary's skins.
using RoR2;
using UnityEngine;

new GameObject().AddComponent<RyuHayabusaMerc.RyuHayabusaMerc>();
RoR2Application.Start();
var merc = Resources.Load<GameObject>("Prefabs/CharacterBodies/MercBody");
var renderers = merc.GetComponentsInChildren<Renderer>(true);
foreach (var skin in BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(merc)))
{
    Console.WriteLine(skin.nameToken);
    foreach (var info in skin.rendererInfos ?? []) Console.WriteLine($"  renderer {Array.IndexOf(renderers, info.renderer)}: {info.defaultMaterial.name}");
    foreach (var replacement in skin.meshReplacements ?? []) Console.WriteLine($"  renderer {Array.IndexOf(renderers, replacement.renderer)}: {replacement.mesh.name}");
}
