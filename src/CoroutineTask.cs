/*
 * Bridges Unity coroutines and tasks both ways. ExecuteCoroutineAsync runs a coroutine on a
 * MonoBehaviour and finishes its task when the coroutine ends. WaitAsCoroutine lets a coroutine
 * yield until a task settles.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using System.Collections;

public static class CoroutineTask 
{
	public static async Task ExecuteCoroutineAsync (this MonoBehaviour monoBehavior, IEnumerator coroutine)
	{
		TaskCompletionSource<object> tcs = new TaskCompletionSource<object>();
		monoBehavior.StartCoroutine(tempCoroutine(coroutine, () => { tcs.TrySetResult(null); }));
		await tcs.Task.ConfigureAwait(true);
	}

	private static IEnumerator tempCoroutine (IEnumerator coro, Action doItExecute)
	{
		// Yielding the nested enumerator makes Unity run it to its end before the completion
		// callback fires.
		yield return coro;
		if (null != doItExecute)
			doItExecute();
	}

	public static IEnumerator WaitAsCoroutine (this Task task)
	{
		yield return new WaitUntil(() => task.IsCompleted || task.IsFaulted || task.IsCanceled);
	}
}
