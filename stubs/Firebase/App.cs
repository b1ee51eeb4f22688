// Stand-in for Firebase's app core and its Unity task helpers: its dependencies are always available (completed tasks; continuations run on the game's thread).
using System;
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

namespace Firebase.Extensions
{
    // Firebase's Unity helper: the continuation runs on the game's thread, where game code schedules it from.
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation) { return task.ContinueWith(continuation, TaskScheduler.Current); }
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) { return task.ContinueWith(continuation, TaskScheduler.Current); }
    }
}
