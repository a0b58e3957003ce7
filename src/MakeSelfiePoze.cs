using UnityEngine;
using Virtual.AI;

/// <summary>
/// The selfie helper zone: notes the AI character that enters it, and while ready that person
/// looks at lookAt and poses.
/// </summary>
public class MakeSelfiePoze : MonoBehaviour
{
    public Transform lookAt;

    GameObject m_Person;
    bool m_Ready = false;

    public void MakeReady()
    {
        m_Ready = true;
    }

    public void NotReady()
    {
        m_Ready = false;
        if (m_Person != null)
        {
            m_Person.GetComponent<Animator>().SetBool("selfie", false);
        }
    }

    public GameObject getPerson()
    {
        return m_Person;
    }

    void Update()
    {
        if (m_Ready && m_Person != null && lookAt != null)
        {
            m_Person.transform.LookAt(lookAt);
            m_Person.GetComponent<Animator>().SetBool("selfie", true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<AIController>() != null)
        {
            m_Person = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == m_Person)
        {
            m_Person.GetComponent<Animator>().SetBool("selfie", false);
            m_Person = null;
        }
    }
}
