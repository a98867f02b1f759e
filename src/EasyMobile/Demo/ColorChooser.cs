/*
 * Relays the color of this object's Image through a shared static event each time its Button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace EasyMobile.Demo
{
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(Button))]
    public class ColorChooser : MonoBehaviour
    {
        /// <summary>
        /// Starts with an empty handler, so raising it with no subscribers does not throw.
        /// </summary>
        public static event System.Action<Color> colorSelected = delegate { };

        private Image imgComp;
        private Button btnComp;

        void Start()
        {
            imgComp = GetComponent<Image>();
            btnComp = GetComponent<Button>();

            btnComp.onClick.AddListener(SelectColor);
        }

        public void SelectColor()
        {
            colorSelected(imgComp.color);
        }
    }
}
