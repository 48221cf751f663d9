/*
 * On module awake, queues seven named resources on the shared ResHolder singleton and then loads
 * them synchronously, so they are available as soon as awake finishes.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;
namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        private string[] Shders = { "ColorBlend", "WaterWave"};
        protected override void OnComAwake()
        {
            HolderCommondAudio();
            // Runs after the AddRes calls so that this blocking load covers all seven names.
            TSingleton<ResHolder>.S.loader.LoadSync();
        }
        void HolderCommondAudio()
        {
            TSingleton<ResHolder>.S.AddRes("GrassV");
            TSingleton<ResHolder>.S.AddRes("IceV");
            TSingleton<ResHolder>.S.AddRes("JellyV");
            TSingleton<ResHolder>.S.AddRes("MetalV");
            TSingleton<ResHolder>.S.AddRes("StoneV");
            TSingleton<ResHolder>.S.AddRes("WoodV");
            TSingleton<ResHolder>.S.AddRes("GlassV");
        }
    }
}
