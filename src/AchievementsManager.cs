/*
 * Declares two enums with no methods. eACHIEVEMENTSTAG numbers ten achievement goals from 0, so
 * Unlock_Level_6 is 0 and Collect_100_Stars is 9. eACHIEVEMENTS_STATE keeps 0 for None, so
 * Achievement1 through Achievement30 take the values 1 through 30.
 */
using UnityEngine;
using MiniJSON;
using Parse;

public enum eACHIEVEMENTSTAG
{
    Unlock_Level_6 = 0,
    Unlock_Level_11,
    Unlock_Level_16,
    Unlock_Level_21,
    Unlock_Level_26,
    Unlock_Level_31,
    Unlock_AllTrains,
    Complete_All_Levels_With_3_Stars,
    Collect_50_Stars,
    Collect_100_Stars,
};

public enum eACHIEVEMENTS_STATE
{
    None = 0,
    Achievement1,
    Achievement2,
    Achievement3,
    Achievement4,
    Achievement5,
    Achievement6,
    Achievement7,
    Achievement8,
    Achievement9,
    Achievement10,
    Achievement11,
    Achievement12,
    Achievement13,
    Achievement14,
    Achievement15,
    Achievement16,
    Achievement17,
    Achievement18,
    Achievement19,
    Achievement20,
    Achievement21,
    Achievement22,
    Achievement23,
    Achievement24,
    Achievement25,
    Achievement26,
    Achievement27,
    Achievement28,
    Achievement29,
    Achievement30
};
