using UnityEngine;
using LitJson;
public class TaslAnalysis : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ///加载Json的方法
        TextAsset text = Resources.Load("TaskDataJson/AchievementJson") as TextAsset;
        // A missing or non-text asset leaves InitData.taskData unchanged rather than throwing.
        if (!text)
            return;
      ///解析为对象
        InitData.taskData = JsonMapper.ToObject<TaskData>(text.text);
    }
}
