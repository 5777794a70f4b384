{"data":{"top_nav":[
{"title":"Video","type":"9","subtype":"0","nav_id":"2","url":{"contents":"1/page_index/2.js","nav":"1/nav_block/2.js"}},
{"title":"Local","type":"-1","subtype":"3","nav_id":"100001","url":{"contents":"","nav":""}}
]}}
