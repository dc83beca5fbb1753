/*
 * Builds the fairy page when the panel is enabled and again on each SpriteUPdate event, then jumps
 * the page controller to page 0 without animation. AddSpritesUI walks the fairies in bag order and
 * passes each one, in turn, to Init on the single SpriteEquipController of m_FairyPage, together
 * with the equip sounds. OnEnable also hides the quality rule panel before loading.
 */
using System.Collections;
using net_protocol;
using UnityEngine;

public class FairyMainUIController : MonoBehaviour
	{
        public UIPageController pageControl;

        public GameObject rolePagePrefeb;

        public GameObject bagUI;
        public GameObject detailUI;
        public GameObject CultivateSprite;
        public RoleAvatar role_avatar;

        public GameObject spritePagePrefeb;
        public GameObject turnPrefeb;
        public Transform turnRoot;

        public int pageSize;
        public float turnButtonSpace;

        public AudioClip equipOnSound;
        public AudioClip equipOffSound;

        public GameObject sprite_avatar;
        public GameObject m_FairyPage;
        public FairyQualityRuleController QualityContro;

        private void AddSpriteUI(CFairy fairy)
        {
            SpriteEquipController speController = m_FairyPage.GetComponent<SpriteEquipController>();
            speController.Init(fairy);
            speController.SetSoundEffect(equipOnSound, equipOffSound);
        }

        private void AddSpritesUI()
        {
            ArrayList fairyList = Client.FairyMgr.GetFairyOrdeyByBag();

            foreach(CFairy fairy in fairyList)
            {
                AddSpriteUI(fairy);
            }
        }

        private void LoadPage()
        {
            AddSpritesUI();

            pageControl.SimulatorOnClickTurnPageImmediately(0);
        }

        void OnEnable()
        {
            if(QualityContro != null)
            {
                QualityContro.gameObject.SetActiveRecursively(false);
            }
            
            LoadPage();
            Singleton<Client>.Instance.SpriteUPdate += OnSpriteUpdate;
        }

        void OnDisable()
        {
            Singleton<Client>.Instance.SpriteUPdate -= OnSpriteUpdate;
        }

        /// <summary>
        /// Every id ends on page 0. An id of 20 goes there directly; any other id goes there only
        /// when at least one fairy exists.
        /// </summary>
        void SetUIOpenData(object parms)
        {
            int id = (int)parms;
            if (id == 20)
            {
                pageControl.SimulatorOnClickTurnPageImmediately(0);
            }
            else
            {
                if (Client.FairyMgr.GetFairyCount() > 0)
                {
                    int Idx = 0;
                    pageControl.SimulatorOnClickTurnPageImmediately(Idx);
                }
            }
        }

        void OnSpriteUpdate()
        {
            LoadPage();
        }
	}
