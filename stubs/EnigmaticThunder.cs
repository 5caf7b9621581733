// Plain stand-in for the EnigmaticThunder library: the reflection helpers and skin calls that the plugin makes.
using System;
using System.Linq;
using System.Reflection;
using RoR2;
using UnityEngine;

namespace EnigmaticThunder.Util
{
    public static class Reflection
    {
        const BindingFlags AnyStatic = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T GetFieldValue<T>(Type type, string name) => (T)type.GetField(name, AnyStatic).GetValue(null);
        public static void SetFieldValue<T>(Type type, string name, T value) => type.GetField(name, AnyStatic).SetValue(null, value);
    }
}

namespace EnigmaticThunder.Modules
{
    public static class Loadouts
    {
        public class SkinDefInfo
        {
            public SkinDef[] BaseSkins;
            public Sprite Icon;
            public string Name, NameToken, UnlockableName;
            public GameObject RootObject;
            public CharacterModel.RendererInfo[] RendererInfos;
            public SkinDef.GameObjectActivation[] GameObjectActivations;
            public SkinDef.MeshReplacement[] MeshReplacements;
            public SkinDef.ProjectileGhostReplacement[] ProjectileGhostReplacements;
            public SkinDef.MinionSkinReplacement[] MinionSkinReplacements;
        }

        public static SkinDef CreateNewSkinDef(SkinDefInfo info) => new SkinDef
        {
            name = info.Name,
            nameToken = info.NameToken,
            icon = info.Icon,
            unlockableName = info.UnlockableName,
            rootObject = info.RootObject,
            baseSkins = info.BaseSkins,
            rendererInfos = info.RendererInfos,
            gameObjectActivations = info.GameObjectActivations,
            meshReplacements = info.MeshReplacements,
            projectileGhostReplacements = info.ProjectileGhostReplacements,
            minionSkinReplacements = info.MinionSkinReplacements
        };

        public static void AddSkinToCharacter(GameObject body, SkinDef skin)
        {
            var skinController = body.GetComponentInChildren<ModelSkinController>();
            skinController.skins = skinController.skins.Concat(new[] { skin }).ToArray();
        }
    }
}
