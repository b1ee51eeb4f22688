// Stand-in for Firebase's app core: its dependencies are always available (completed tasks; continuations run on the game's thread).
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
        public static Task FixDependenciesAsync() { return Task.CompletedTask; }
    }

    // Firebase's task helpers, reached through `using Firebase;`.
    public static class TaskExtensions
    {
        public static Task<T> Unwrap<T>(this Task<Task<T>> task) { return System.Threading.Tasks.TaskExtensions.Unwrap(task); }
    }
}
