/*
 * Holds the tuning values for the quests as a ScriptableObject asset, made through the
 * "ScriptableObjects/QuestsParameters" entry in the Create menu. Each value sits in a private
 * serialized field that is edited in the inspector, and code reads it only through a matching
 * read-only property. QuestOrder gives the sequence of quest types. Getters return the stored
 * value as it is, with no checks or conversion.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "QuestsParameters", menuName = "ScriptableObjects/QuestsParameters")]
public class QuestsParameters : ScriptableObject
{
    /// <summary>
    /// Its order is set in the inspector and is handed out as the same array, so code that changes
    /// the returned array changes the asset's data.
    /// </summary>
    [SerializeField]
    private QuestTypes[] questOrder;
    public QuestTypes[] QuestOrder { get { return questOrder; } }

    public int Quest1_BlocksNumber { get { return quest1_BlocksNumber; } }
    public int Quest1_BlocksValue { get { return quest1_BlocksValue; } }
    public int Quest2_BlocksNumber { get { return quest2_BlocksNumber; } }
    public int Quest2_BlocksValue { get { return quest2_BlocksValue; } }
    public int Quest3_Score { get { return quest3_Score; } }
    public int Quest3_Seconds { get { return quest3_Seconds; } }
    public int Quest4_Meters { get { return quest4_Meters; } }
    public int Quest5_Score { get { return quest5_Score; } }
    public float Quest5_ChangingNumbersPeriod { get { return quest5_ChangingNumbersPeriod; } }
    public int Quest5_BlockMaxNumber { get { return quest5_BlockMaxNumber; } }
    public int Quest6_Meters { get { return quest6_Meters; } }
    public int Quest6_Seconds { get { return quest6_Seconds; } }
    public int Quest7_SnakeValue { get { return quest7_SnakeValue; } }
    public int Quest8_SnakeValue { get { return quest8_SnakeValue; } }
    public int Quest8_Seconds { get { return quest8_Seconds; } }
    public float Quest8_SnakeSpeed { get { return quest8_SnakeSpeed; } }
    /// <summary>
    /// Listed out of numeric order, but each getter returns its own field, so the order has no
    /// effect.
    /// </summary>
    public int Quest10_SnakeValue { get { return quest10_SnakeValue; } }
    public int Quest9_Score { get { return quest9_Score; } }
    public int Quest9_Seconds { get { return quest9_Seconds; } }
    public int Quest11_SnakeValue { get { return quest11_SnakeValue; } }
    public int Quest11_Seconds { get { return quest11_Seconds; } }
    public float Quest11_SnakeSpeed { get { return quest11_SnakeSpeed; } }
    public int Quest12_SnakeValue { get { return quest12_SnakeValue; } }
    public int Quest12_Seconds { get { return quest12_Seconds; } }

    #region For setting in inspector, not for using
    /// <summary>
    /// These initializers apply only to a newly created asset; values saved on the asset replace
    /// them when it loads.
    /// </summary>
    [SerializeField]
    private int quest1_BlocksNumber = 5;
    [SerializeField]
    private int quest1_BlocksValue = 10;
    [SerializeField]
    private int quest2_BlocksNumber = 5;
    [SerializeField]
    private int quest2_BlocksValue = 1;
    [SerializeField]
    private int quest3_Score = 250;
    [SerializeField]
    private int quest3_Seconds = 10;
    [SerializeField]
    private int quest4_Meters = 50;
    [SerializeField]
    private int quest5_Score = 50;
    [SerializeField]
    [Range(0.01f, 5)]
    private float quest5_ChangingNumbersPeriod = 0.1f;
    [SerializeField]
    private int quest5_BlockMaxNumber = 50;
    [SerializeField]
    private int quest6_Meters = 20;
    [SerializeField]
    private int quest6_Seconds = 20;
    [SerializeField]
    private int quest7_SnakeValue = 50;
    [SerializeField]
    private int quest8_SnakeValue = 100;
    [SerializeField]
    private int quest8_Seconds = 40;
    [SerializeField]
    [Range(1.5f, 8f)]
    private float quest8_SnakeSpeed = 2.08f;
    [SerializeField]
    private int quest9_Score = 500;
    [SerializeField]
    private int quest9_Seconds = 50;
    [SerializeField]
    private int quest10_SnakeValue = 90;
    [SerializeField]
    private int quest11_SnakeValue = 100;
    [SerializeField]
    private int quest11_Seconds = 30;
    [SerializeField]
    [Range(1.5f, 8f)]
    private float quest11_SnakeSpeed = 2.08f;
    [SerializeField]
    private int quest12_SnakeValue = 30;
    [SerializeField]
    private int quest12_Seconds = 20;
    #endregion
}
