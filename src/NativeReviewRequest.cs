/*
 * Offers a static RequestReview call that callers can use without an instance.
 */
using UnityEngine;

public class NativeReviewRequest{
	public NativeReviewRequest() {
	}

	public static void RequestReview() {
	}
}
