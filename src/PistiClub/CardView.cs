/*
 * Unity component that shows a Card on its SpriteRenderer, either face up from its shape and value
 * or as the card back, and can switch its BoxCollider on or off.
 */
using UnityEngine;

namespace PistiClub
{
    public class CardView : MonoBehaviour, IPoolObject
    {
        public GameObject Prefab
        {
            get
            {
                // Each read loads the card prefab through PcResources; the setter discards
                // whatever is assigned.
                return PcResources.Load<GameObject>(PcResourceType.Card);
            }

            set
            {
            }
        }

        void Start()
        {
            Init();
        }

       
        public Card Data;

        private SpriteRenderer _renderer;

        public bool isCardAccessible = true;
 
        public void Init()
        {
        }
        public void checkAccessibility(){
          // Enables the BoxCollider only while isCardAccessible is true; a BoxCollider must be on
          // the same object.
          if(isCardAccessible){
          GetComponent<BoxCollider> ().enabled = true;
          Debug.Log ("Card Accessible");
            }
          else {
              GetComponent<BoxCollider> ().enabled = false;
              Debug.Log ("Card not Accessible");
          }
        }

        public void LoadData(Card data, bool isSecret = false )
        {
            Data = data;
            // The renderer is fetched on every load, so this works without relying on Start.
            _renderer = GetComponent<SpriteRenderer>();
            if (!isSecret)
            {
                _renderer.sprite = PcResources.GetCardSprite(Data.Shape, Data.Value);
            }
            else
            {
                _renderer.sprite = PcResources.GetCardBackSprite();
            }
        }

        public void LoadData(CardShape shape, CardValue value, bool isSecret = false)
        {
            // Wraps the pair in a new Card before delegating.
            Card card = new Card(shape, value);
            LoadData(card, isSecret);
        }

        public void LoadCardBack()
        {
            // Clearing Data means the view holds no card while it shows the back.
            Data = null;
            _renderer = GetComponent<SpriteRenderer>();
            _renderer.sprite = PcResources.GetCardBackSprite();
        }
    }
}
