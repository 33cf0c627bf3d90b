/// <summary>
/// 在请求发出之前处理的任务切面（QuestManager 在 Logic_OpsatAopBefore 时调用 AopHandle）
/// </summary>
public interface IAopQuestBefore : IAbsAopQuest
{
}
