namespace Ixriren.Framework.Services.Tasks
{
	/// <summary>
	/// Factory pour le service de gestion de threads et taches asynchrones
	/// </summary>
	[ServiceFactory(typeof(ITaskManagerService))]
	public class TaskManagerServiceFactory : BaseServiceFactory<ITaskManagerService>
	{
		/// <summary>
		/// Initialise une nouvelle instance de Ixriren.Framework.Services.Tasks.TaskManagerServiceFactory.
		/// </summary>
		public TaskManagerServiceFactory()
			: base(typeof(TaskManagerService))
		{
		}
	}
}
