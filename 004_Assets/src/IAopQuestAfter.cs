/// <summary>
/// 在请求完成之后处理的任务切面（QuestManager 在 Logic_OpsatAopAfter 时调用 AopHandle）
/// </summary>
public interface IAopQuestAfter : IAbsAopQuest
{
}
