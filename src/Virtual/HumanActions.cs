using UnityEngine;
using Virtual.AI;

namespace Virtual
{
    /// <summary>
    /// The physical actions of a person: sitting and lying down in a pose, and getting up again. A
    /// seated or sleeping AI stops moving until it gets up.
    /// </summary>
    [System.Serializable]
    public class HumanActions
    {
        public void SitDown(GameObject person, int pose)
        {
            Rest(person, "sit", pose);
        }

        public void GetUp(GameObject person)
        {
            Rise(person, "sit");
        }

        public void Sleep(GameObject person, int pose)
        {
            Rest(person, "sleep", pose);
        }

        public void WakeUp(GameObject person)
        {
            Rise(person, "sleep");
        }

        void Rest(GameObject person, string posture, int pose)
        {
            person.GetComponent<Animator>().SetInteger("pose", pose);
            person.GetComponent<Animator>().SetBool(posture, true);
            if (person.GetComponent<HumanAIMovement>() != null)
            {
                person.GetComponent<HumanAIMovement>().DeactivateAI();
            }
        }

        void Rise(GameObject person, string posture)
        {
            person.GetComponent<Animator>().SetBool(posture, false);
            if (person.GetComponent<HumanAIMovement>() != null)
            {
                person.GetComponent<HumanAIMovement>().ActivateAI();
            }
        }
    }
}
