/*
 * Exposes three public InputField references and has no behavior.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

public class SimpanData : MonoBehaviour {
    public InputField slotViewer, slotPilihan, batasLangkah;
}
