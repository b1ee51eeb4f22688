// Stand-in for the GreedyGame in-game ads SDK: keeps the registered units and never supplies a branded texture.
using System.Collections.Generic;
using UnityEngine;

namespace GreedyGame.Runtime
{
    public delegate void BrandedTextureCallback(string unitId, Texture2D brandedTexture);

    public class GreedyGameAgent
    {
        static GreedyGameAgent instance;
        public static GreedyGameAgent Instance => instance ??= new GreedyGameAgent();

        public readonly Dictionary<GameObject, string> registered = new Dictionary<GameObject, string>();
        public readonly List<string> engagementWindowsShown = new List<string>();

        public void registerGameObject(GameObject go, Texture2D defaultTexture, string unitId, BrandedTextureCallback onBrandedTexture)
        {
            registered[go] = unitId;
        }

        public void unregisterGameObject(GameObject go) { registered.Remove(go); }

        public void showEngagementWindow(string unitId) { engagementWindowsShown.Add(unitId); }

        public void startEventRefresh() { }
    }
}
