/*
 * Keeps a single persistent DriverManager that loads the driver configuration list, and defines
 * the serializable record each driver entry is loaded into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DriverManager : MonoBehaviour
{
    public static DriverManager instance;

    public List<DriverConfigInfo> driverConfigList = null;

    private void init()
    {
        FileUtil.loadConfig<List<DriverConfigInfo>>("DriverConfig", ref this.driverConfigList, null, false);
    }

    private void Awake()
    {
        if (instance != null)
        {
            // A second manager destroys its own GameObject and returns before loading, so only the
            // first one holds the list.
            if (instance != this)
            {
                Destroy(base.gameObject);
                return;
            }
        }
        else
            instance = this;
        DontDestroyOnLoad(base.gameObject);
        instance.init();
    }
}

/// <summary>
/// 车手配置信息
/// </summary>
[Serializable]
public class DriverConfigInfo
{
    //--------------------  序列化参数 ------------------
    public int driverId = 0;                //对应于符箓的驾驶技能
    public int driverSkillType = 0;         //DriverConfig.driverSkillType
    public int skillCDTime = 10;            //CD时间
    public int skillDuration = 10;          //技能持续时间

    public string driverName = "-";           //车手名
    public string driverDescrption = "-";     //技能详细描述
    public bool isCanUseSkill = false;

    /// <summary>
    /// Field initializers run before the constructor, so a new instance starts with isCanUseSkill
    /// true despite the false initializer.
    /// </summary>
    public DriverConfigInfo() {
        this.isCanUseSkill = true;
    }
}
//--------------------------- END -------------------------------
