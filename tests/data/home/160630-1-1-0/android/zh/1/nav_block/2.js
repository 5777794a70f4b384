{"data":{"left_nav":[
{"title":"Movies","type":"9","nav_id":"21","url":{"contents":"1/page_index/2.js","nav":""}},
{"title":"Charts","type":"10","nav_id":"22","url":{"contents":"1/list/22.js","nav":""}}],
"right_nav":[{"title":"Series A","type":"8","nav_id":"31","bg":"","url":{"contents":"1/topic/31.js","nav":""}}]}}
