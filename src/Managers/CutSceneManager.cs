using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

namespace Managers
{
    /// <summary>
    /// Sits on the LevelManager object and plays the cut-scene timelines; the level carries on
    /// once a timeline has run its length.
    /// </summary>
    public class CutSceneManager : MonoBehaviour
    {
        public PlayableDirector[] m_Directors;
        public PlayableAsset[] m_CutScenes;

        public void PlayFromTimelines(int director, int cutScene)
        {
            m_Directors[director].gameObject.SetActive(true);
            m_Directors[director].Play(m_CutScenes[cutScene]);
            StartCoroutine(WaitForCutScene((float)m_CutScenes[cutScene].duration));
        }

        IEnumerator WaitForCutScene(float length)
        {
            yield return new WaitForSeconds(length);
            LevelManager.instance.lbehaviours.AfterCutSceneLogic();
        }
    }
}
