// Stand-in for the Maps host program's workflow interfaces. Not the host's code.
namespace Maps.Plugins.Interfaces.Workflow
{
    using System.Collections.Generic;

    public interface IWorkflowFactory
    {
        IApplicationState DefaultState { get; }

        void InitializeWorkflows(IWorkflowCreator creator);

        IList<IWorkflow> GetWorkflows();
    }

    public interface IWorkflowCreator
    {
    }

    public interface IWorkflow
    {
    }

    public interface IApplicationState
    {
    }
}
