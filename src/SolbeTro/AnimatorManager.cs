using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// Frame animation over its child objects, one shown at a time; once run it steps a frame each
    /// Update, forward or backward.
    /// </summary>
    public class AnimatorManager : MonoBehaviour
    {
        public bool IsMoveForward;
        private bool isRunning;
        private int index;

        public void Init()
        {
            isRunning = false;
            index = 0;
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.SetActive(i == index);
            }
        }

        public void Run()
        {
            isRunning = true;
        }

        void Update()
        {
            int count = this.transform.childCount;
            if (isRunning == false || count == 0)
            {
                return;
            }
            this.transform.GetChild(index).gameObject.SetActive(false);
            index = (index + (IsMoveForward == true ? 1 : count - 1)) % count;
            this.transform.GetChild(index).gameObject.SetActive(true);
        }
    }
}
