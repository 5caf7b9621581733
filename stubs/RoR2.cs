// Plain stand-in for the game (RoR2) and its generated hooks (On.RoR2): skins, models, catalogs and a start that makes two bodies.
using System;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    public class SkinDef : ScriptableObject
    {
        public Sprite icon;
        public string nameToken, unlockableName;
        public GameObject rootObject;
        public SkinDef[] baseSkins;
        public CharacterModel.RendererInfo[] rendererInfos;
        public GameObjectActivation[] gameObjectActivations;
        public MeshReplacement[] meshReplacements;
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;

        public struct GameObjectActivation { }
        public struct MeshReplacement { public Renderer renderer; public Mesh mesh; }
        public struct ProjectileGhostReplacement { }
        public struct MinionSkinReplacement { }
    }

    public class ModelSkinController : MonoBehaviour { public SkinDef[] skins; }

    public class CharacterModel : MonoBehaviour
    {
        public RendererInfo[] baseRendererInfos;

        public struct RendererInfo
        {
            public Renderer renderer;
            public Material defaultMaterial;
            public UnityEngine.Rendering.ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
        }
    }

    public class SurvivorDef : ScriptableObject { public GameObject bodyPrefab; }

    public enum BodyIndex { }

    public static class BodyCatalog
    {
        internal static GameObject[] bodyPrefabs;
        static SkinDef[][] skins;

        internal static void Init(params GameObject[] bodies)
        {
            bodyPrefabs = bodies;
            skins = bodies.Select(body => body.GetComponentInChildren<ModelSkinController>()?.skins).ToArray();
        }
        public static BodyIndex FindBodyIndex(GameObject body) => (BodyIndex)Array.IndexOf(bodyPrefabs, body);
        public static SkinDef[] GetBodySkins(BodyIndex bodyIndex) => skins[(int)bodyIndex];
    }

    public static class SurvivorCatalog
    {
        static SurvivorDef[] survivorDefs;

        internal static void Init() => On.RoR2.SurvivorCatalog.Run(() => survivorDefs = BodyCatalog.bodyPrefabs.Select(body => new SurvivorDef { bodyPrefab = body }).ToArray());
        public static SurvivorDef FindSurvivorDefFromBody(GameObject body) => survivorDefs.FirstOrDefault(survivor => survivor.bodyPrefab == body);
    }

    public static class RoR2Application
    {
        public static void Start()
        {
            var commando = Body("CommandoBody");
            commando.AddComponent<CharacterModel>().baseRendererInfos = new[] { new CharacterModel.RendererInfo { defaultMaterial = new Material { name = "CommandoMat" } } };
            var merc = Body("MercBody");
            for (int i = 0; i < 5; i++) merc.AddComponent<Renderer>();
            merc.AddComponent<ModelSkinController>().skins = new[] { new SkinDef { name = "skinMercDefault", nameToken = "MERC_DEFAULT_SKIN_NAME" } };
            BodyCatalog.Init(commando, merc);
            SurvivorCatalog.Init();
        }

        static GameObject Body(string name)
        {
            var body = new GameObject { name = name };
            Resources.prefabs["Prefabs/CharacterBodies/" + name] = body;
            return body;
        }
    }
}

namespace On.RoR2
{
    public static class SurvivorCatalog
    {
        public delegate void orig_Init();
        public delegate void hook_Init(orig_Init orig);
        public static event hook_Init Init;

        /// <summary>
        /// Each subscribed hook is called here with the original Init, whereas MonoMod's generated
        /// hooks chain subscribers so that each one's orig calls the next.
        /// </summary>
        internal static void Run(orig_Init orig)
        {
            if (Init == null) orig();
            else Init(orig);
        }
    }
}
