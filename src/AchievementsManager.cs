using UnityEngine;

public class AchievementsManager : ScriptableObject
{

    public AhiveInMenu[] AhiveInMenu;
    

    public void ShowAchivments()
    {
       
    }
    /// <summary>
    /// Assumes the AhiveInMenu array has at least as many entries as the saved achievements,
    /// matched by index.
    /// </summary>
    public void RefreshAchivments()
    {
        for (int i = 0; i < PlayerData.achievementsDataConteiner.achievementsData.Count; i++ )
        {
          AchievementsData  d = PlayerData.achievementsDataConteiner.achievementsData[i];
            AhiveInMenu A = AhiveInMenu[i];
            // A claimed reward takes priority over merely earned, so each entry gets one state
            // only.
            if (d.gotReward)
            {
                A.SetGotRew(d);
                continue;
            }
            if (d.itsGot)
            {
                A.SetGot(d);
                continue;
            }

            A.SetToDO(d);
            switch (d.achiveEnum)
            {
                case AchiveEnum.buyPoOneCar:
                    {
                        break;
                    }
                case AchiveEnum.buyBodyKits:
                    {
                        break;
                    }
                case AchiveEnum.allTrechCar:
                    {
                        break;
                    }
                case AchiveEnum.oneUpto20:
                    {
                        break;

                    }
                case AchiveEnum.winsTrech:
                    {
                        break;
                    }
                case AchiveEnum.winsMonster:
                    {
                        break;
                    }
                case AchiveEnum.giveBomb:
                    {
                        break;
                    }
                case AchiveEnum.allUp10:
                    {
                        break;
                    }
                case AchiveEnum.kill99enemy:
                    {
                        break;
                    }
                case AchiveEnum.deadDrowning:
                    {
                        break;
                    }

            }
        }
        
    }
}
