/*
 * Runs the plugin by adding it to a new GameObject: one test checks that a second copy reuses the
 * same MainAssetBundle, and the other starts the game and checks the skin appended to Mercenary's
 * skins.
 */
using System.Linq;
using RoR2;
using UnityEngine;
using Xunit;

// The bundle, the hook and the catalogs are static, so each test holds whichever of them runs first.
public class PluginTests
{
    [Fact]
    public void LoadsEmbeddedBundleOnce()
    {
        new GameObject().AddComponent<RyuHayabusaMerc.RyuHayabusaMerc>();
        var bundle = RyuHayabusaMerc.RyuHayabusaMerc.MainAssetBundle;
        Assert.NotNull(bundle.LoadAsset<Material>("RyuMat"));
        new GameObject().AddComponent<RyuHayabusaMerc.RyuHayabusaMerc>();
        Assert.Same(bundle, RyuHayabusaMerc.RyuHayabusaMerc.MainAssetBundle);
    }

    [Fact]
    public void AddsSkinThatLoadoutMenuLists()
    {
        new GameObject().AddComponent<RyuHayabusaMerc.RyuHayabusaMerc>();
        RoR2Application.Start();
        var merc = Resources.Load<GameObject>("Prefabs/CharacterBodies/MercBody");
        var renderers = merc.GetComponentsInChildren<Renderer>(true);
        var skins = merc.GetComponentInChildren<ModelSkinController>().skins;
        var skin = skins.Last();
        Assert.Equal(("RyuHayabusaMerc", "Ryu Hayabusa"), (skin.name, skin.nameToken));
        Assert.Equal([skins[0]], skin.baseSkins);
        // Renderers 3 and 4 of the five that Start gives MercBody should carry CommandoMat, the
        // material Start puts on Commando's model.
        Assert.Equal([(renderers[3], "CommandoMat"), (renderers[4], "CommandoMat")], skin.rendererInfos.Select(info => (info.renderer, info.defaultMaterial.name)));
        Assert.Equal([(renderers[3], "RyuMesh"), (renderers[4], "Katana")], skin.meshReplacements.Select(replacement => (replacement.renderer, replacement.mesh.name)));
        // AddSkinToCharacter swaps in a new array, so this holds only if BodyCatalog's stored
        // skins were updated after the skin was added.
        Assert.Same(skins, BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(merc)));
    }
}
