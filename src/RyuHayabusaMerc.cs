/*
 * Adds a custom skin to the body loaded from "prefabs/characterbodies/MercBody". Awake loads an
 * embedded asset bundle into a static field, then hooks SurvivorCatalog.Init so that AddRyuh runs
 * after the game's own initialisation. AddRyuh builds two materials from copies of a Commando
 * material and fills them with textures from the bundle. It defines a skin that swaps the meshes
 * and materials on two of the body's renderers, attaches it, and writes the skin controller's list
 * back into BodyCatalog's private skins table.
 */
using BepInEx;
using RoR2;
using UnityEngine;
using System.Reflection;
using System;
using EnigmaticThunder.Util;
using EnigmaticThunder.Modules;

namespace RyuHayabusaMerc
{
    [BepInDependency("com.EnigmaDev.EnigmaticThunder", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin("com.Garterio.RyuHayabusaMerc", "RyuHayabusaMerc", "1.3.0")]

    public class RyuHayabusaMerc : BaseUnityPlugin
    {
        /// <summary>
        /// Shared by Awake and AddRyuh; it is loaded only while null, so AddRyuh depends on Awake
        /// having run first.
        /// </summary>
        public static AssetBundle MainAssetBundle;
 
        private void Awake()
        {
            if (MainAssetBundle == null)
            {
                // The resource name is the assembly's default namespace plus the bundle file name
                // embedded in the project.
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RyuHayabusaMerc.ryuh"))
                {
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                }
            }
            On.RoR2.SurvivorCatalog.Init += (orig) =>
            {
                // The original Init runs first so the survivor catalog is filled before AddRyuh
                // looks up the body's SurvivorDef.
                orig();
                AddRyuh();
            };
        }

        private void AddRyuh()
        {
            GameObject bodyPrefab = Resources.Load<GameObject>("prefabs/characterbodies/MercBody");
            SurvivorDef survivorDef = SurvivorCatalog.FindSurvivorDefFromBody(bodyPrefab);
            GameObject mainOBJPrefab = survivorDef.bodyPrefab;
            // Passing true includes inactive children, and the skin below picks renderers by
            // position, indices 3 and 4, so it depends on the prefab's hierarchy order.
            Renderer[] renderers = mainOBJPrefab.GetComponentsInChildren<Renderer>(true);
            ModelSkinController skinController = mainOBJPrefab.GetComponentInChildren<ModelSkinController>();
            // The object holding the ModelSkinController serves as the skin's root object.
            GameObject mainObject = skinController.gameObject;

            // The Commando material is instantiated so the shader is reused without changing the
            // shared original.
            Material mat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);

            // The bundle material uses standard Unity property names, which are copied into this
            // shader's own names; _EmPower at 0 turns emission off.
            mat.SetColor("_Color", Color.white);
            mat.SetTexture("_MainTex", RyuHayabusaMerc.MainAssetBundle.LoadAsset<Material>("RyuMat").GetTexture("_MainTex"));
            mat.SetColor("_EmColor", Color.white);
            mat.SetFloat("_EmPower", 0f);
            mat.SetTexture("_EmTex", RyuHayabusaMerc.MainAssetBundle.LoadAsset<Material>("RyuMat").GetTexture("_EmissionMap"));
            mat.SetFloat("_NormalStrength", 1f);
            mat.SetTexture("_NormalTex", RyuHayabusaMerc.MainAssetBundle.LoadAsset<Material>("RyuMat").GetTexture("_BumpMap"));

            // A second independent copy, so the katana can carry different textures from the body.
            Material katanaMat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);

            katanaMat.SetColor("_Color", Color.white);
            katanaMat.SetTexture("_MainTex", RyuHayabusaMerc.MainAssetBundle.LoadAsset<Material>("KatanaMat").GetTexture("_MainTex"));
            katanaMat.SetColor("_EmColor", Color.white);
            katanaMat.SetFloat("_EmPower", 0f);
            katanaMat.SetTexture("_EmTex", RyuHayabusaMerc.MainAssetBundle.LoadAsset<Material>("KatanaMat").GetTexture("_EmissionMap"));
            katanaMat.SetFloat("_NormalStrength", 1f);
            katanaMat.SetTexture("_NormalTex", RyuHayabusaMerc.MainAssetBundle.LoadAsset<Material>("KatanaMat").GetTexture("_BumpMap"));

            // The existing first skin is the base, so anything not replaced here keeps its default
            // look.
            Loadouts.SkinDefInfo ryuhSkinDefInfo = new Loadouts.SkinDefInfo
            {
                Icon = RyuHayabusaMerc.MainAssetBundle.LoadAsset<Sprite>("icon"),

                Name = "RyuHayabusaMerc",
                NameToken = "Ryu Hayabusa",
                RootObject = mainObject,
                BaseSkins = new SkinDef[] { skinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[0],
                RendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo()
                    {
                        // Each material and mesh is paired with the same renderer index: body at
                        // 3, katana at 4.
                        defaultMaterial = mat,
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                    new CharacterModel.RendererInfo()
                    {
                        defaultMaterial = katanaMat,
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[4]
                    },
                },
                MeshReplacements = new SkinDef.MeshReplacement[]
                {
                    new SkinDef.MeshReplacement
                    {
                        mesh = RyuHayabusaMerc.MainAssetBundle.LoadAsset<Mesh>("RyuMesh"),
                        renderer = renderers[3]
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = RyuHayabusaMerc.MainAssetBundle.LoadAsset<Mesh>("Katana"),
                        renderer = renderers[4]
                    },
                },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[0],
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[0]
            };

            SkinDef ryuhSkin = Loadouts.CreateNewSkinDef(ryuhSkinDefInfo);

            Loadouts.AddSkinToCharacter(mainOBJPrefab, ryuhSkin);

            // Replaces the body's slot in BodyCatalog's private skins table with the controller's
            // current array. This keeps the catalog in step with whatever skins the controller
            // holds after AddSkinToCharacter.
            SkinDef[][] skins = Reflection.GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            skins[(int)BodyCatalog.FindBodyIndex(mainOBJPrefab)] = skinController.skins;
            Reflection.SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skins);
        }
    }
}
