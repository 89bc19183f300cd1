using System;
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan;

namespace GalroVan.HoverKing.Games
{
    /// <summary>
    /// 코스모스에서 사용할 플레이어를 위한 기본 클래스
    /// </summary>
    [Serializable]
    public abstract class Gamer
    {
        #region Enums

        public enum EGamerKind
        {
            Gamer,      // 게이머
            AI,         // Artifical Intelligence
            Multi,      // 멀티 케릭터
        }

        #endregion Enums

        #region Fields

        private EquipManager m_EquipManager;

        /// <summary>
        /// Fixed at construction and never changed afterward.
        /// </summary>
        private readonly string m_Guid = string.Empty;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The EquipManager gets a back-reference to this gamer and shares the given EquipList, not
        /// a copy of it.
        /// </summary>
        public Gamer(string guid, EquipList equipList)
        {
            m_Guid = guid;
            m_EquipManager = new EquipManager(this, equipList);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// 현재 Equip된 Hover의 Id.
        /// </summary>
        public int CurrentHoverId
        {
            // Reads the list each time, so it follows any later SetEquipList.
            get { return GetEquipManager().GetEquipList().HoverId; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// 하이퍼레버의 생성 유일 키를 얻는다.
        /// </summary>
        /// <returns></returns>
        public string GetGuid()
        {
            return m_Guid;
        }

        /// <summary>
        /// 플레이어의 종류를 리턴한다.
        /// </summary>
        /// <returns></returns>
        public virtual EGamerKind GetGamerKind()
        {
            return EGamerKind.Gamer;
        }

        /// <summary>
        /// 플레이어가 가지고 있는 매니저 리턴을 얻는다.
        /// </summary>
        /// <returns></returns>
        public EquipManager GetEquipManager()
        {
            return m_EquipManager;
        }

        public override string ToString()
        {
            // Wallet may be null; OwnerGamer's ToString would then throw on Wallet.ToString().
            return string.Format("Cosmos Guid : {0}, Hover Id : {1}", GetGuid(), CurrentHoverId);
        }

        protected void SetEquipList(EquipList equipList)
        {
            m_EquipManager.SetEquipList(equipList);
        }

        #endregion Methods
    }
}
