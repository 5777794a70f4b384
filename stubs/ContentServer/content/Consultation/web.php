/* Stand-in for the ad service's reply (AdManager.StartVideoPlayerAd): ad positions of a scene, served by the content server stand-in whatever the query. */
[{"pos_id":"1","ads":[{"ad_id":"a","keep_time":3},{"ad_id":"b","keep_time":5}]},{"pos_id":"2","ads":[{"ad_id":"c","keep_time":4}]}]
