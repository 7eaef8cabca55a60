/*
 * Maps each AnimalIllness to its inspection case: a description text id, three choice text ids and
 * which choice is correct.
 */
using UnityEngine;

[System.Serializable]
public class InspectionCase {
    public AnimalIllness illness;
    public string locaIdDescription;
    public string locaIdChoice1;
    public string locaIdChoice2;
    public string locaIdChoice3;
    public int correctAnswer = 1;
}

public class Illnesses : MonoBehaviour {
    public InspectionCase[] inspectionCases;

    /// <summary>
    /// Linear search returning the first case whose illness matches; with no match it logs an error
    /// and returns null, so callers must handle null.
    /// </summary>
    public InspectionCase GetIllnessData(AnimalIllness _illness) {
        for (int i =0; i < inspectionCases.Length; ++i) {
            if (_illness == inspectionCases[i].illness) {
                return inspectionCases[i];
            }
        }
        Debug.LogError("no suitable inspection case found for this illness");
        return null;
    }
}
