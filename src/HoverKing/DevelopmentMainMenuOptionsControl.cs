/*
 * Sets up a development scene with a made-up player. On start, it fills a wallet with random
 * diamond, coin and battery amounts from 1 to 99999, since Random.Range excludes its int maximum.
 * It wraps that wallet in an OwnerGamer with a fresh GUID and a new equip list. Then it registers
 * that gamer with the GameManager, paired with a new BearerGamer.
 */
using System;
using UnityEngine;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Scenes;

namespace GalroVan.HoverKing
{
    public class DevelopmentMainMenuOptionsControl : SceneControl
    {
        private int m_Diamond;
        private int m_Coin;
        private int m_Battery;

        /// <summary>
        /// Marks this scene control as a development scene for SceneControl.
        /// </summary>
        protected override bool IsDevelopmentScene()
        {
            return true;
        }
        
        protected override void DoStart()
        {
            Wallet wallet = new Wallet();
            wallet.Diamond = UnityEngine.Random.Range(1, 100000);
            wallet.Coin = UnityEngine.Random.Range(1, 100000);
            wallet.Battery = UnityEngine.Random.Range(1, 100000);
            OwnerGamer ownerGamer = new OwnerGamer(Guid.NewGuid().ToString(), wallet, new EquipList());

            var bearerGamer = new BearerGamer();
            GameManager.Instance.SetOwnerGamer(ownerGamer, bearerGamer);
        }

        public void OnClicked_Diamond_Increase()
        {
        }

        public void OnClicked_Diamond_Decrease()
        {
        }

        public void OnClicked_Coin_Increase()
        {
        }

        public void OnClicked_Coin_Decrease()
        {
        }

        public void OnClicked_Battery_Increase()
        {
        }

        public void OnClicked_Battery_Decrease()
        {
        }
    }
}
